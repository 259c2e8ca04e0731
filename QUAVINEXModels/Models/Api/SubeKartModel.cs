/*
 * A large card shape that mixes plain strings, nullable number fields paired with seri strings,
 * and many lists. The bankalar, depolar, kasalar, kullanicilar and personeller lists hold
 * SubeKartYetkiDetay entries, each with a bool deger. The earsiv, efatura, eirsaliye,
 * eirsaliyeyanit and emustahsil prefixes each have a _seri_list and a _seri_selected list of
 * EfirmaSeriModel, and efatura_gb and eirsaliye_gb hold KolayGibUserClientData. id is the only
 * non-nullable number, and every list starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class SubeKartModel
{
    public string a_vda { get; set; }
    public string adi { get; set; }
    public string adres1 { get; set; }
    public string adres2 { get; set; }
    public string adres3 { get; set; }
    /// <summary>
    /// Each nullable double counter is paired with a seri string of the same stem. For example,
    /// afbno goes with afbseri, sfbno with sfbseri and tebno with tebseri.
    /// </summary>
    public double? afbno { get; set; }
    public string afbseri { get; set; }
    public string aifbseri { get; set; }
    public double? aiffbno { get; set; }
    public List<SubeKartYetkiDetay> bankalar { get; set; }
    public int? cari_id { get; set; }
    public string cari_kodu { get; set; }
    public List<SubeKartYetkiDetay> depolar { get; set; }
    /// <summary>
    /// Each _seri_list and its _seri_selected are independent lists. This class does nothing to
    /// keep one a subset of the other.
    /// </summary>
    public List<EfirmaSeriModel> earsiv_seri_list { get; set; }
    public List<EfirmaSeriModel> earsiv_seri_selected { get; set; }
    public List<KolayGibUserClientData> efatura_gb { get; set; }
    public List<EfirmaSeriModel> efatura_seri_list { get; set; }
    public List<EfirmaSeriModel> efatura_seri_selected { get; set; }
    public string efirma_adi { get; set; }
    public List<KolayGibUserClientData> eirsaliye_gb { get; set; }
    public List<EfirmaSeriModel> eirsaliye_seri_list { get; set; }
    public List<EfirmaSeriModel> eirsaliye_seri_selected { get; set; }
    public List<EfirmaSeriModel> eirsaliyeyanit_seri_list { get; set; }
    public List<EfirmaSeriModel> eirsaliyeyanit_seri_selected { get; set; }
    public List<EfirmaSeriModel> emustahsil_seri_list { get; set; }
    public List<EfirmaSeriModel> emustahsil_seri_selected { get; set; }
    public string entegre_kul { get; set; }
    public string entegre_sifre { get; set; }
    public string eposta { get; set; }
    public int id { get; set; }
    public string ilce { get; set; }
    public string iposta { get; set; }
    public List<SubeKartYetkiDetay> kasalar { get; set; }
    public string kod { get; set; }
    public List<SubeKartYetkiDetay> kullanicilar { get; set; }
    public List<SubeKartYetkiDetay> personeller { get; set; }
    public string posta { get; set; }
    public string posta_kod { get; set; }
    public string sehir { get; set; }
    public double? sfbno { get; set; }
    public string sfbseri { get; set; }
    public double? sfisbno { get; set; }
    public string sfisseri { get; set; }
    public double? sibno { get; set; }
    public string sibseri { get; set; }
    public double? sipbno { get; set; }
    public string sipseri { get; set; }
    public double? tebno { get; set; }
    public string tebseri { get; set; }
    public string telefon { get; set; }
    public string ulke { get; set; }
    public string vergi_no { get; set; }
}
