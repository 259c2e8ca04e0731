namespace QUAVINEXModels.Models.Api;

public class CariLinkModel
{
}
