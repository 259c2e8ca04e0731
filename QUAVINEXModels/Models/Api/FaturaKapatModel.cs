/*
 * Payload tying one fatura_id and fatura_tur pair to an optional evrak, with an amount, a date, an
 * instalment count and optional currency fields.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaKapatModel
{
    public string aciklama { get; set; }
    public int cekim_taksit { get; set; }
    public string cekim_turu { get; set; }
    /// <summary>
    /// doviz_id, doviz_kur and doviz_tutar are each nullable and stay unset by default.
    /// </summary>
    public int? doviz_id { get; set; }
    public double? doviz_kur { get; set; }
    public double? doviz_tutar { get; set; }
    public int? evrak_id { get; set; }
    public int? evrak_tur { get; set; }
    public int fatura_id { get; set; }
    public int fatura_tur { get; set; }
    public int? referans_id { get; set; }
    public int sira { get; set; }
    public int? sube { get; set; }
    public DateTime tarih { get; set; }
    public double? tutar { get; set; }
}
