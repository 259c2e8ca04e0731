namespace QUAVINEXModels.Models.Api;

public class SiparisListesiKapananDetayliModel
{
}
