namespace QUAVINEXModels.Models.Api;

public class AzureBankaModel
{
}
