namespace QUAVINEXModels.Models.Api;

public class KasaIslemListModel
{
    public string belge_no { get; set; }
    public double? cikis_tutar { get; set; }
    public double? giris_tutar { get; set; }
    public int? id { get; set; }
    public string mf_id { get; set; }
    public string mf_tur { get; set; }
    public int? ref_id { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public string yer { get; set; }
    public int? yer_id { get; set; }
    public int yer_tur { get; set; }
}
