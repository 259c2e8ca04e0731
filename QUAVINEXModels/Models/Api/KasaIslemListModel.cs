/*
 * List row with amounts split into giris_tutar and cikis_tutar, nullable ids, five generic strings
 * deger1 to deger5, and display names for kasa, sube and proje. kasa_id is a string here, while
 * KasaIslemModel.kasa_id is an int?, so callers must convert between the two.
 */
namespace QUAVINEXModels.Models.Api;

public class KasaIslemListModel
{
    public string belge_no { get; set; }
    public double? cikis_tutar { get; set; }
    public double? giris_tutar { get; set; }
    public int? id { get; set; }
    /// <summary>
    /// mf_id and mf_tur are strings, although yer_id and ref_id are integers.
    /// </summary>
    public string mf_id { get; set; }
    public string mf_tur { get; set; }
    public int? ref_id { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public string yer { get; set; }
    public int? yer_id { get; set; }
    public int yer_tur { get; set; }
    public string aciklama { get; set; }
    public string adi { get; set; }
    public string deger1 { get; set; }
    public string deger2 { get; set; }
    public string deger3 { get; set; }
    public string deger4 { get; set; }
    public string deger5 { get; set; }
    public string islem_no { get; set; }
    public string islem_turu { get; set; }
    public string kasa_adi { get; set; }
    public string kasa_id { get; set; }
    public string kasa_kodu { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public string kod { get; set; }
    public string proje_adi { get; set; }
    public string proje_kod { get; set; }
    public string sube_adi { get; set; }
}
