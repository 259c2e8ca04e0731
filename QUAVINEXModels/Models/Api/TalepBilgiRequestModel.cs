namespace QUAVINEXModels.Models.Api;

public class TalepBilgiRequestModel
{
}
