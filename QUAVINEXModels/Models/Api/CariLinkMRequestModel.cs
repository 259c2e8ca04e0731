namespace QUAVINEXModels.Models.Api;

public class CariLinkMRequestModel
{
}
