namespace QUAVINEXModels.Models.Api;

public class GetAlinanSiparisDetay
{
}
