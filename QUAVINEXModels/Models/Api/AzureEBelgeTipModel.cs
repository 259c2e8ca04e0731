namespace QUAVINEXModels.Models.Api;

public class AzureEBelgeTipModel
{
}
