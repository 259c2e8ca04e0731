/*
 * Cari address row. a_id and a_sira are required ints. City, district, neighbourhood and country
 * each appear twice: once as a nullable int id (a_sehir, a_ilce, a_mahalle, a_ulke) and once as a
 * name (a_sehirad and the others). The two forms are set independently.
 */
namespace QUAVINEXModels.Models.Api;

public class CariAdresModel
{
    public string a_ad { get; set; }
    public string a_adi { get; set; }
    public int? a_adrestur { get; set; }
    public string a_cadde { get; set; }
    public string a_email { get; set; }
    public string a_gsm { get; set; }
    public int a_id { get; set; }
    public int? a_ilce { get; set; }
    public string a_ilcead { get; set; }
    public string a_ilgili { get; set; }
    public string a_kapino { get; set; }
    public int? a_mahalle { get; set; }
    public string a_mahallead { get; set; }
    public string a_pkod { get; set; }
    public int? a_sehir { get; set; }
    public string a_sehirad { get; set; }
    public int a_sira { get; set; }
    public string a_soyad { get; set; }
    public string a_tanim { get; set; }
    public string a_tckn { get; set; }
    public string a_tel { get; set; }
    public int? a_ulke { get; set; }
    public string a_ulkead { get; set; }
    public string a_unvan { get; set; }
    public string a_vdaire { get; set; }
    public string a_vnosu { get; set; }
}
