namespace QUAVINEXModels.Models.Api;

public class StokFiyatListeKayitlariDetayModel
{
}
