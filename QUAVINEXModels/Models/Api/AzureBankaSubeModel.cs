namespace QUAVINEXModels.Models.Api;

public class AzureBankaSubeModel
{
}
