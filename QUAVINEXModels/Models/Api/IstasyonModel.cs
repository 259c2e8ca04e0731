namespace QUAVINEXModels.Models.Api;

public class IstasyonModel
{
}
