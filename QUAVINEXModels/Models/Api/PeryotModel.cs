namespace QUAVINEXModels.Models.Api;

public class PeryotModel
{
    public string adi { get; set; }
    public string baslangic_tarih { get; set; }
    public string bitis_tarih { get; set; }
    public int sira { get; set; }
}
