namespace QUAVINEXModels.Models.Api;

public class StokFiyatListeKayitlariRequest
{
}
