namespace QUAVINEXModels.Models.Api;

public class CariHareketSiparisModel
{
}
