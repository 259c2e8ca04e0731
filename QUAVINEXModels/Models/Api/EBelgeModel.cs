namespace QUAVINEXModels.Models.Api;

public class EBelgeModel
{
}
