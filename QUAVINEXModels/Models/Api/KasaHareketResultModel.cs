namespace QUAVINEXModels.Models.Api;

public class KasaHareketResultModel
{
}
