namespace QUAVINEXModels.Models.Api;

public class EBelgeListModel
{
    public List<EBelgeTip> ebelge_tip_list { get; set; }

    public class EBelgeTip
    {
        public int? etur { get; set; }
        public int id { get; set; }
    }
}
