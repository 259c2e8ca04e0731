namespace QUAVINEXModels.Models.Api;

public class AlinanSiparisListResultModel
{
}
