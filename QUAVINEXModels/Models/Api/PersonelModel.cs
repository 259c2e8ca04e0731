/*
 * Record whose a_-prefixed fields are almost all strings, including dates such as a_dogtar,
 * a_igtar and a_ictar, plus an integer a_id, nullable a_bolumid, a_gorevid and a_meslekid ids, and
 * an izin_list of PersonelIzinModel. A second group of PascalCase fields, Id, Adi and AdSoyad, is
 * separate from a_id and a_adi, and nothing here keeps the two groups in step.
 */
namespace QUAVINEXModels.Models.Api;

public class PersonelModel
{
    public string a_adi { get; set; }
    public string a_adres1 { get; set; }
    public string a_adres2 { get; set; }
    public string a_adres3 { get; set; }
    public string a_aile { get; set; }
    public string a_ana { get; set; }
    public string a_baba { get; set; }
    public int? a_bolumid { get; set; }
    public string a_cilt { get; set; }
    public string a_cinsiyet { get; set; }
    public string a_cuzdan { get; set; }
    public string a_dini { get; set; }
    public string a_dogtar { get; set; }
    public string a_dogyer { get; set; }
    public string a_fax { get; set; }
    public int? a_gorevid { get; set; }
    public string a_gsm { get; set; }
    public string a_ictar { get; set; }
    public int a_id { get; set; }
    public string a_igtar { get; set; }
    public string a_ilce { get; set; }
    public string a_ili { get; set; }
    public string a_kangr { get; set; }
    public string a_kod { get; set; }
    /// <summary>
    /// a_maas is a string, so any arithmetic on it needs parsing first.
    /// </summary>
    public string a_maas { get; set; }
    public string a_mahalle { get; set; }
    public string a_mdnhal { get; set; }
    public int? a_meslekid { get; set; }
    public string a_muhid { get; set; }
    public string a_pdks { get; set; }
    public string a_serino { get; set; }
    public string a_signo { get; set; }
    public string a_sirano { get; set; }
    public string a_statu { get; set; }
    public string a_tahsil { get; set; }
    public string a_tckimlik { get; set; }
    public string a_tel { get; set; }
    public string a_uyruk { get; set; }
    public string a_verno { get; set; }
    public string a_versebeb { get; set; }
    public string a_vertar { get; set; }
    public string a_veryer { get; set; }
    public string Adi { get; set; }
    public string AdSoyad { get; set; }
    /// <summary>
    /// Id is a string while a_id is an int, so the two cannot be compared without conversion.
    /// </summary>
    public string Id { get; set; }
    /// <summary>
    /// izin_list has no initializer and is null until set.
    /// </summary>
    public List<PersonelIzinModel> izin_list { get; set; }
    // The employee list's columns: the names of the profession, duty and department.
    public string meslek { get; set; }
    public string gorev { get; set; }
    public string bolum { get; set; }
}
