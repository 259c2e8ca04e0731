namespace QUAVINEXModels.Models.Api;

public class StokGrupInsertModel
{
    public string aciklama { get; set; }
    public string adi { get; set; }
    public int aktif_pasif { get; set; }
    public string id { get; set; }
    public string kod { get; set; }
    public string sira { get; set; }
    public string ust_grup { get; set; }
    public string ust_grup1 { get; set; }
    public string ust_grup2 { get; set; }
}
