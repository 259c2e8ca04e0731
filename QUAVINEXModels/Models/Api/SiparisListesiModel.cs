namespace QUAVINEXModels.Models.Api;

public class SiparisListesiModel
{
    public string rapor { get; set; }
}
