namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class IsyeriBazliSatisRaporuModel
{
    public string GenelTutar { get; set; }
    public string KDVHaricNetTutar { get; set; }
    public string Miktar { get; set; }
    public string Sube { get; set; }
}
