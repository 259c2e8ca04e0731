namespace QUAVINEXModels.Models.Api;

public class EBelgeListModel
{
}
