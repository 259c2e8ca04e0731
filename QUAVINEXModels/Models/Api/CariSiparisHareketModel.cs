namespace QUAVINEXModels.Models.Api;

public class CariSiparisHareketModel
{
}
