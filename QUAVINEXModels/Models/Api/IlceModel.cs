namespace QUAVINEXModels.Models.Api;

public class IlceModel
{
}
