namespace QUAVINEXModels.Models.Api;

public class SiparisListesiKapananDetayliModel
{
    public string rapor { get; set; }
}
