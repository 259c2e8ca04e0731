namespace QUAVINEXModels.Models.Api;

public class SiparisDetaySatirModel
{
}
