/*
 * Holds the tip and senaryo lists; both start empty, so a new instance can be iterated without
 * null checks.
 */
namespace QUAVINEXModels.Models.Api;

public class EBelgeListModel
{
    public List<AzureEBelgeTipModel> ebelge_tip_list { get; set; } = new();
    public List<AzureEBelgeSenaryoModel> ebelge_senaryo_list { get; set; } = new();

    public class EBelgeTip
    {
        public int? etur { get; set; }
        public int id { get; set; }
    }
}
