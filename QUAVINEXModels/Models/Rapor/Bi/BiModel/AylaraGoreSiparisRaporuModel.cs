namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AylaraGoreSiparisRaporuModel
{
    public string AyString { get; set; }
    public string GenelTutar { get; set; }
    public string KDVHaricNetTutar { get; set; }
    public string Miktar { get; set; }
}
