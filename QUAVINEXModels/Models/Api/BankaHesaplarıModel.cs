/*
 * Bank account row for a cari. sira is the only non-nullable number and defaults to 0.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaHesaplarıModel
{
    public string aciklama { get; set; }
    public string banka_adi { get; set; }
    public string hesap_adi { get; set; }
    public string hesap_numarasi { get; set; }
    public string iban { get; set; }
    public int sira { get; set; }
    public string sube_adi { get; set; }
    public string sube_kod { get; set; }
}
