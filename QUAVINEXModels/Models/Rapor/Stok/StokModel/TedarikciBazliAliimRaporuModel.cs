namespace QUAVINEXModels.Models.Rapor.Stok.StokModel;

public class TedarikciBazliAliimRaporuModel
{
    public string Cari { get; set; }
    public string GenelTutar { get; set; }
    public string KDVHaricNetTutar { get; set; }
    public string NetMiktar { get; set; }
}
