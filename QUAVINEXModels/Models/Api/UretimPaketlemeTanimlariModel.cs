namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeTanimlariModel
{
    public string adi { get; set; }
    public string barkod { get; set; }
    public string birim { get; set; }
    public int id { get; set; }
}
