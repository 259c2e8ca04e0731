namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one row of an order listing tied to production: document and customer fields, product
/// and recipe codes, dates and several quantities.
/// </summary>
public class SiparisListResultModel
{
    /// <summary>
    /// Every quantity is a nullable double, so rows can omit any of them, and totals over rows must
    /// treat null explicitly.
    /// </summary>
    public double? ambar_toplami { get; set; }
    public string belge_no { get; set; }
    public string birim { get; set; }
    public string cari_adi { get; set; }
    public string cari_kod { get; set; }
    /// <summary>
    /// cevrim_katsayilari is stored as supplied; nothing here applies it to convert between
    /// siparis_birimi and birim.
    /// </summary>
    public double? cevrim_katsayilari { get; set; }
    public string mamul_aciklama { get; set; }
    public string mamul_grup_kodu { get; set; }
    public string mamul_kod { get; set; }
    public string musteri_siparis_no { get; set; }
    public string recete_aciklama { get; set; }
    public string recete_kod { get; set; }
    public string siparis_birimi { get; set; }
    public double? siparis_miktari { get; set; }
    public string siparis_no { get; set; }
    public string siparis_ozel_kodu { get; set; }
    public double? stoga_uretilen_miktar { get; set; }
    /// <summary>
    /// Both dates are nullable, so sorting by them must decide where empty dates go.
    /// </summary>
    public DateTime? tarih { get; set; }
    public DateTime? teslim_tarihi { get; set; }
    public double? uretilecek_miktar { get; set; }
    public double? uretilen_miktar { get; set; }
}
