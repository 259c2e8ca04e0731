namespace QUAVINEXModels.Models.Api;

public class StokHareketModel
{
}
