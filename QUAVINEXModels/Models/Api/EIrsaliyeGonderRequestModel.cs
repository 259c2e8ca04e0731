namespace QUAVINEXModels.Models.Api;

public class EIrsaliyeGonderRequestModel
{
}
