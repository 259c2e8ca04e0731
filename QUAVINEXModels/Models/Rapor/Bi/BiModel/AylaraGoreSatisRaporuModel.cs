namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AylaraGoreSatisRaporuModel
{
    public string AyString { get; set; }
    public string GenelTutar { get; set; }
    public string IadeMiktar { get; set; }
    public string KdvHaricNetTutar { get; set; }
    public string KdvTutari { get; set; }
    public string Miktar { get; set; }
    public string NetMiktar { get; set; }

    public int Yil { get; set; }
}
