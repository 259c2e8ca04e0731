/*
 * A flat list row for one card. It carries the card's own fields plus the codes and names of
 * related banka, cari, ciro cari and takas banka records. It mirrors CekSenetKartModel, but
 * several fields have different types, so values cannot be copied across without conversion.
 */
namespace QUAVINEXModels.Models.Api;

public class CekSenetKartListModel
{
    public int? id { get; set; }
    public string banka_adi { get; set; }
    public int? banka_id { get; set; }
    public string bankasi { get; set; }
    public string borclusu { get; set; }
    public string cari_adi { get; set; }
    public int? cari_id { get; set; }
    public string cari_kod { get; set; }
    public string ciro_cari_adi { get; set; }
    public string ciro_cari_kodu { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_tarihi { get; set; }
    public string devir { get; set; }
    public int? doviz_id { get; set; }
    public string doviz_kodu { get; set; }
    public double? doviz_kur { get; set; }
    public double? doviz_tutari { get; set; }
    public string durum { get; set; }
    public string hesap_numarasi { get; set; }
    public string iban { get; set; }
    public string il_sube { get; set; }
    public string kart_grup_adi { get; set; }
    /// <summary>
    /// kart_grup_id is a string here but an int? in CekSenetKartModel.
    /// </summary>
    public string kart_grup_id { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_tarihi { get; set; }
    public string kefil1 { get; set; }
    public string kefil2 { get; set; }
    public string odeme_yeri { get; set; }
    public string parcali_tahsilat { get; set; }
    public string portfoy_numarasi { get; set; }
    /// <summary>
    /// pul_adeti is text here, while CekSenetKartModel holds it as int?.
    /// </summary>
    public string pul_adeti { get; set; }
    public string seri_numarasi { get; set; }
    public string subesi { get; set; }
    public string takas_banka_adi { get; set; }
    public string takas_banka_kodu { get; set; }
    /// <summary>
    /// tanzim_tarihi is a string, while vade_tarihi is a DateTime?, so only vade_tarihi can be
    /// compared or sorted as a date.
    /// </summary>
    public string tanzim_tarihi { get; set; }
    public string tc_no { get; set; }
    /// <summary>
    /// tur is a non-nullable int here and reads 0 when absent, whereas CekSenetKartModel types it
    /// as a string.
    /// </summary>
    public int tur { get; set; }
    public double? tutar { get; set; }
    public DateTime? vade_tarihi { get; set; }
    public string vergi_dairesi { get; set; }
    public string vergi_numarasi { get; set; }
}
