/*
 * The header of StokFiyatListesiModel. The a_c* and a_m* fields keep dates, times and users as
 * plain strings. baslangic_tarih and bitis_tarih are non-nullable DateTime values that hold
 * DateTime.MinValue when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class StokFiyatListeKayitlariMasterModel
{
    public string a_cdate { get; set; }
    public string a_ctime { get; set; }
    public string a_cuser { get; set; }
    public string a_mdate { get; set; }
    public string a_mtime { get; set; }
    public string a_muser { get; set; }
    public string acik_kapali { get; set; }
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public string cari_adi { get; set; }
    public string cari_hesap_grubu { get; set; }
    public int? cari_id { get; set; }
    public string cari_kodu { get; set; }
    public string cari_sinif { get; set; }
    public int? durum { get; set; }
    public string fiyat_liste_adi { get; set; }
    public string fiyat_liste_kodu { get; set; }
    /// <summary>
    /// id, cari_id, sube_id and durum are nullable, so a missing value stays null instead of
    /// becoming zero.
    /// </summary>
    public int? id { get; set; }
    public string kdv_DH { get; set; }
    public string liste_notu { get; set; }
    public string sube_adi { get; set; }
    public int? sube_id { get; set; }
}
