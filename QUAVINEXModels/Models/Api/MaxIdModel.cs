namespace QUAVINEXModels.Models.Api;

public class MaxIdModel
{
    public string Adi { get; set; }
    public int? Deger { get; set; }
    public string FP { get; set; }
    public int Id { get; set; }
    public string Kod { get; set; }
    public string Tur { get; set; }
}
