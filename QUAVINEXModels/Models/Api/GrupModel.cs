namespace QUAVINEXModels.Models.Api;

public class GrupModel
{
    public string adi { get; set; }
    public string id { get; set; }
}
