namespace QUAVINEXModels.Models.Api;

public class StokFiyatListeKayitlariMasterModel
{
}
