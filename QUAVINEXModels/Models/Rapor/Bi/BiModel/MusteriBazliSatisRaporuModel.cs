namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class MusteriBazliSatisRaporuModel
{
    public string Cari { get; set; }
    public string GenelTutar { get; set; }
    public string KDVHaricNetTutar { get; set; }
    public string NetMiktar { get; set; }
}
