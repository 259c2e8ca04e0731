namespace QUAVINEXModels.Models.Api;

public class FiltreDegerListesi
{
    public string adi { get; set; }
    public string degerleri { get; set; }
}
