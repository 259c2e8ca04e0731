/*
 * A single card record with nullable foreign keys and typed DateTime? dates. CekSenetKartListModel
 * holds a flattened counterpart whose field types differ in places.
 */
namespace QUAVINEXModels.Models.Api;

public class CekSenetKartModel
{
    public string banka_adi { get; set; }
    public int? banka_id { get; set; }
    public string bankasi { get; set; }
    public string borclusu { get; set; }
    public int? cari_id { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_tarihi { get; set; }
    public int? doviz_id { get; set; }
    /// <summary>
    /// doviz_kur and doviz_tutari are independent nullable doubles, and nothing here derives
    /// doviz_tutari from tutar and doviz_kur, so callers must keep them consistent.
    /// </summary>
    public double? doviz_kur { get; set; }
    public double? doviz_tutari { get; set; }
    public string durum { get; set; }
    public string hesap_numarasi { get; set; }
    public string iban { get; set; }
    public int id { get; set; }
    public string kart_grup_adi { get; set; }
    public int? kart_grup_id { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_tarihi { get; set; }
    public string kefil1 { get; set; }
    public string kefil2 { get; set; }
    public string odeme_yeri { get; set; }
    public string portfoy_numarasi { get; set; }
    public int? pul_adeti { get; set; }
    public string seri_numarasi { get; set; }
    public string subesi { get; set; }
    public DateTime? tanzim_tarihi { get; set; }
    public string tc_no { get; set; }
    public string tur { get; set; }
    public double? tutar { get; set; }
    /// <summary>
    /// vade_gunu is a non-nullable int that reads 0 when unset. It is stored apart from
    /// vade_tarihi, and this class never computes one from the other.
    /// </summary>
    public int vade_gunu { get; set; }
    public DateTime? vade_tarihi { get; set; }
    public string vergi_dairesi { get; set; }
    public string vergi_numarasi { get; set; }
}
