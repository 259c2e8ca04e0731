namespace QUAVINEXModels.Models.Api;

public class FiltreStringDegerListesi
{
    public string adi { get; set; }
    public string degerleri { get; set; }
}
