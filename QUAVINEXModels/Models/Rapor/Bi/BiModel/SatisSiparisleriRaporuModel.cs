/*
 * One sales-order row, identified by the int BelgeId, with ordered, shipped and pending quantities
 * and amounts as doubles.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class SatisSiparisleriRaporuModel
{
    public double SiparisTutari { get; set; }
    public double BekleyenMiktar { get; set; }
    public double BekleyenTutar { get; set; }
    public int BelgeId { get; set; }
    public string CariAdi { get; set; }
    public double KdvTutari { get; set; }
    public double SevkTutari { get; set; }
    public double SevkedilenMiktar { get; set; }
    public double SiparisMiktari { get; set; }
    /// <summary>
    /// SiparisTarihi and TerminTarihi are nullable, so a row may lack either date, while the number
    /// fields read zero when unset.
    /// </summary>
    public DateTime? SiparisTarihi { get; set; }
    public DateTime? TerminTarihi { get; set; }
}
