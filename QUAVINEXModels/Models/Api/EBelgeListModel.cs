namespace QUAVINEXModels.Models.Api;

public class EBelgeListModel
{
    public string ebelge_tip_list { get; set; }
}
