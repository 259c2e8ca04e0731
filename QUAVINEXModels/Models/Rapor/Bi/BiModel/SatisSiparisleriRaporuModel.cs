namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class SatisSiparisleriRaporuModel
{
    public string SiparisTutari { get; set; }
}
