/*
 * Save request made of dozens of flat string fields grouped by prefix (f, ver, duz, a_duz), two
 * DateTime period bounds, several nullable integer switches, and a nested EfirmaModel with its
 * EfirmaSeriModel list. Both nested members start as new instances, so a freshly built request
 * never holds null there.
 */
namespace QUAVINEXModels.Models.Api;

public class FirmaRequestModel
{
    public EfirmaModel e_firma { get; set; } = new();
    public List<EfirmaSeriModel> e_firma_seri_list { get; set; } = new();
    /// <summary>
    /// ebankadurum, efatura, earsiv, eirsaliye and fulke are int?, so an omitted switch stays null
    /// instead of turning into 0.
    /// </summary>
    public int? ebankadurum { get; set; }
    /// <summary>
    /// ApprovedQuestions is a single string, the same member that FaturaModel carries.
    /// </summary>
    public string ApprovedQuestions { get; set; }
    public int? efatura { get; set; }
    public string fsehir { get; set; }
    public int? fulke { get; set; }
    public string fvn { get; set; }
    /// <summary>
    /// id is a plain int, so a request built without it carries 0.
    /// </summary>
    public int id { get; set; }
    public string kod { get; set; }
    /// <summary>
    /// mali_donem_baslangic and mali_donem_bitis are non-nullable; when unset they hold
    /// DateTime.MinValue, and nothing here checks that the start comes before the end.
    /// </summary>
    public DateTime mali_donem_baslangic { get; set; }
    public DateTime mali_donem_bitis { get; set; }
    public string a_duzsoyad { get; set; }
    public string a_duztcsicilno { get; set; }
    public string a_duztelalan { get; set; }
    public string a_duztelefon { get; set; }
    public string aadi { get; set; }
    public string adi { get; set; }
    public string atel { get; set; }
    public string duzadi { get; set; }
    public string duzeposta { get; set; }
    public string duzimz { get; set; }
    public string duzno { get; set; }
    public string duztckino { get; set; }
    public int? earsiv { get; set; }
    public string ebynvn { get; set; }
    public string efattar { get; set; }
    public int? eirsaliye { get; set; }
    public string eposta { get; set; }
    public string fadres1 { get; set; }
    public string fadres2 { get; set; }
    public string fadres3 { get; set; }
    public string faliyet { get; set; }
    public string ffax { get; set; }
    public string filce { get; set; }
    public string fpostakod { get; set; }
    public string ftel { get; set; }
    public string fvd { get; set; }
    public string peryot { get; set; }
    public string soyadi { get; set; }
    public string tel { get; set; }
    public string tip { get; set; }
    public string tsicil { get; set; }
    public string turmobkey { get; set; }
    public string veradi { get; set; }
    public string veralan { get; set; }
    public string vereposta { get; set; }
    public string verimz { get; set; }
    public string verno { get; set; }
    public string versoyadi { get; set; }
    public string vertckino { get; set; }
    public string vertelefon { get; set; }
    public string vertip { get; set; }
    public string vertsicil { get; set; }
    public string vervno { get; set; }
    public string webyol { get; set; }
    public string yetkili { get; set; }
}
