namespace QUAVINEXModels.Models.Api;

public class AzureEBelgeSenaryoModel
{
}
