namespace QUAVINEXModels.Models.Api;

public class CariHesapGrubuModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public double? oran { get; set; }
}
