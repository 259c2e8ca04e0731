namespace QUAVINEXModels.Models.Api;

public class StokFaturaHareketRequestModel
{
}
