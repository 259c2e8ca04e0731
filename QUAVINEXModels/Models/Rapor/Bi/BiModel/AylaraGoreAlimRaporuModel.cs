namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AylaraGoreAlimRaporuModel
{
    public string AyString { get; set; }
    public string GenelTutar { get; set; }
    public string IadeMiktar { get; set; }
    public string KDVHaricNetTutar { get; set; }
    public string KDVTutari { get; set; }
    public string Miktar { get; set; }
    public string NetMiktar { get; set; }

    public int yil { get; set; }
}
