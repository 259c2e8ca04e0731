namespace QUAVINEXModels.Models.Api;

public class DepoMiktarRequestModel
{
}
