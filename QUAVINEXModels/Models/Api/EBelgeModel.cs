namespace QUAVINEXModels.Models.Api;

public class EBelgeModel
{
    public int ebelge { get; set; }
    public int ebelge_sekli { get; set; }
    public int ebelge_senaryo { get; set; }
    public int ebelge_tip { get; set; }
    public string xslt { get; set; }
    public int? mufkod { get; set; }
}
