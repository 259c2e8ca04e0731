namespace QUAVINEXModels.Models.Api;

public class SiparisListResultModel
{
}
