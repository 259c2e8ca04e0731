namespace QUAVINEXModels.Models.Api;

public class FaturaFiyatGuncelleRequest
{
}
