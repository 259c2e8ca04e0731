namespace QUAVINEXModels.Models.Api;

public class CrmFirsatAsamaModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public double? kazanma_yuzdesi { get; set; }
    public string kod { get; set; }
    public string renk { get; set; }
    public int sira { get; set; }
    public int tur { get; set; }
    public string Adı { get; set; }
    public string Id { get; set; }
    public string Kod { get; set; }
    public string Renk { get; set; }
    public string Sıra { get; set; }
    public string Tür { get; set; }
}
