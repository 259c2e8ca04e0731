namespace QUAVINEXModels.Models.Api;

public class FirmaRequestModel
{
    public EfirmaModel e_firma { get; set; }
    public List<EfirmaSeriModel> e_firma_seri_list { get; set; }
    public int ebankadurum { get; set; }
    public int efatura { get; set; }
    public string fsehir { get; set; }
    public int? fulke { get; set; }
    public string fvn { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public DateTime mali_donem_baslangic { get; set; }
    public DateTime mali_donem_bitis { get; set; }
}
