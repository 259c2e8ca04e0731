/*
 * Pairs one StokFiyatListeKayitlariMasterModel header with its StokFiyatListeKayitlariDetayModel
 * rows. Both start null.
 */
namespace QUAVINEXModels.Models.Api;

public class StokFiyatListesiModel
{
    public List<StokFiyatListeKayitlariDetayModel> StokFiyatDetay { get; set; }
    public StokFiyatListeKayitlariMasterModel StokFiyatMaster { get; set; }
}
