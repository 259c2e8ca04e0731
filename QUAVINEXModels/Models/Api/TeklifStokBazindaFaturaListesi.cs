/*
 * A flat row that repeats stok_kod and stok_adi on every entry. Every number is nullable, so a
 * null tutar is distinct from a zero tutar.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifStokBazindaFaturaListesi
{
    public string fis_adi { get; set; }
    public DateTime? tarih { get; set; }
    public string cari_kod { get; set; }
    public string cari_adi { get; set; }
    public double? miktar { get; set; }
    public double? birim_fiyat { get; set; }
    public double? isk_oran { get; set; }
    public double? isk_tutar { get; set; }
    public double? kdv_oran { get; set; }
    public double? kdv_tutar { get; set; }
    public double? tutar { get; set; }
    public string stok_kod { get; set; }
    public string stok_adi { get; set; }
}
