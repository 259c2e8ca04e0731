namespace QUAVINEXModels.Models.Api;

public class CariHesapTuruModel
{
    public string adi { get; set; }
    public int id { get; set; }
}
