namespace QUAVINEXModels.Models.Api;

public class CariHesapEkstresiStokDetayliRequestModel
{
}
