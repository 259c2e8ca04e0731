namespace QUAVINEXModels.Models.Api;

public class SiparisModel
{
}
