/*
 * A movement row in which every number is nullable, so each one can be missing on its own. The
 * unnumbered iskonto sits beside iskonto1 to iskonto5 and a separate iskonto_tutari.
 */
namespace QUAVINEXModels.Models.Api;

public class StokHareketModel
{
    public string fatura_tur { get; set; }
    public string depo { get; set; }
    public DateTime? tarih { get; set; }
    public string cari_kod { get; set; }
    public string cari_adi { get; set; }
    public double? miktar { get; set; }
    public double? birim_fiyat { get; set; }
    public double? iskonto { get; set; }
    public double? iskonto1 { get; set; }
    public double? iskonto2 { get; set; }
    public double? iskonto3 { get; set; }
    public double? iskonto4 { get; set; }
    public double? iskonto5 { get; set; }
    public double? iskonto_tutari { get; set; }
    public double? kdv { get; set; }
    public double? kdv_tutari { get; set; }
    public double? tutar { get; set; }
    /// <summary>
    /// The doviz_ fields and para_birimi form a second group next to tutar and birim_fiyat. Nothing
    /// here links the two groups.
    /// </summary>
    public double? doviz_kur { get; set; }
    public double? doviz_tutari { get; set; }
    public double? doviz_birim_fiyat { get; set; }
    public string para_birimi { get; set; }
    public double? birim_fiyat_kdvli { get; set; }
}
