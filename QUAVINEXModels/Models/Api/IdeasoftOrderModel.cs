namespace QUAVINEXModels.Models.Api;

public class IdeasoftOrderModel
{
}
