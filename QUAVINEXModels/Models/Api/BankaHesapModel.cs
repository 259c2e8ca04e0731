/*
 * Bank account record used through IBYMApiModel. The two lists, geri_odeme and taksit_orani, have
 * element types with identical fields; both have no initializer and stay null until assigned.
 * Almost every number is nullable, including id.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class BankaHesapModel : IBYMApiModel
{
    public string adi { get; set; }
    public int? akpas { get; set; }
    public double? bakiye { get; set; }
    public string bakiyetur { get; set; }
    public int? banka_id { get; set; }
    public string banka_kart_adi { get; set; }
    public string banka_sube_adi { get; set; }
    public int? banka_sube_id { get; set; }
    /// <summary>
    /// The record and change dates and times (degistirilme_* and kayit_*) are strings, not DateTime
    /// values.
    /// </summary>
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public int? ebanka { get; set; }
    public List<BankaGeriOdemeModel> geri_odeme { get; set; }
    public double? geri_odeme_secenegi { get; set; }
    public int? hazir_deger_hesap { get; set; }
    public string hesap_adi { get; set; }
    public string hesap_nosu { get; set; }
    public string iban { get; set; }
    public int? id { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public string kod { get; set; }
    public int? komisyon_hesap_kodu { get; set; }
    public int? muhasebe_kodu { get; set; }
    public string sube_adi { get; set; }
    public int? sube_id { get; set; }
    public int? tahsil_cekleri { get; set; }
    public int? tahsil_senetleri { get; set; }
    public List<BankaTakorModel> taksit_orani { get; set; }
    public int? teminat_cekleri { get; set; }
    public int? teminat_senetleri { get; set; }
    public string tur { get; set; }
    public int? verilen_cekler { get; set; }
    /// <summary>
    /// The rate, installment and day fields from here on are strings, so reading them as numbers
    /// needs explicit parsing, unlike the double bakiye above.
    /// </summary>
    public string diger_banka_kesinti_oran { get; set; }
    public string max_taksit_sayisi { get; set; }
    public string odeme_gunu { get; set; }
    public string servis_ucerti_kdvli { get; set; }
    public string taksit_odeme_orani { get; set; }
    public string tek_odeme_orani { get; set; }
}
