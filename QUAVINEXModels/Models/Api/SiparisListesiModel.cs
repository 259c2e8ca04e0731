namespace QUAVINEXModels.Models.Api;

public class SiparisListesiModel
{
}
