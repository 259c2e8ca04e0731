namespace QUAVINEXModels.Models.Api;

public class AlinanSiparisDetayResultModel
{
}
