namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class SiparisYeterlilikRaporuModel
{
    public string GenelTutar { get; set; }
    public string IadeMiktar { get; set; }
    public string KdvHaricNetTutar { get; set; }
    public string KdvTutari { get; set; }
    public string Miktar { get; set; }
    public string NetMiktar { get; set; }
    public string Sube { get; set; }
}
