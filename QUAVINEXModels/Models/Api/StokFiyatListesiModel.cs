namespace QUAVINEXModels.Models.Api;

public class StokFiyatListesiModel
{
    public string StokFiyatDetay { get; set; }
    public StokFiyatListeKayitlariMasterModel StokFiyatMaster { get; set; }
}
