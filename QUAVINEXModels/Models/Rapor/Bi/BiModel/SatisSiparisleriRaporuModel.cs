namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class SatisSiparisleriRaporuModel
{
    public string SiparisTutari { get; set; }

    public decimal BekleyenMiktar { get; set; }
    public decimal BekleyenTutar { get; set; }
    public int BelgeId { get; set; }
    public string CariAdi { get; set; }
    public decimal KdvTutari { get; set; }
    public decimal SevkTutari { get; set; }
    public decimal SevkedilenMiktar { get; set; }
    public decimal SiparisMiktari { get; set; }
    public DateTime? SiparisTarihi { get; set; }
    public DateTime? TerminTarihi { get; set; }
}
