namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Cari list row. id is a string. Balances and the risk limit are nullable doubles. Two phone
/// fields coexist, cep_telefon and CepTel, as do two mail fields, Email and is_mail; they are
/// separate properties that are filled independently.
/// </summary>
public class CariListModel
{
    public double? alacak_bakiye { get; set; }
    public string alternatif_adi { get; set; }
    public double? bakiye { get; set; }
    public string bakiye_tur { get; set; }
    public string barkod { get; set; }
    public double? borc_bakiye { get; set; }
    public string cari_adi { get; set; }
    public string cari_kod { get; set; }
    public string cep_telefon { get; set; }
    public string CepTel { get; set; }
    public string Email { get; set; }
    public string hesap_grubu { get; set; }
    public string hesap_turu { get; set; }
    public string id { get; set; }
    public string ilgili { get; set; }
    public string is_sehir { get; set; }
    public double? risk_limiti { get; set; }
    public string Tel1 { get; set; }
    public string unvan1 { get; set; }
    public string unvan2 { get; set; }
    public string vergi_dairesi { get; set; }
    public string vergi_numarasi { get; set; }
    public string is_mail { get; set; }
}
