namespace QUAVINEXModels.Models.Api;

public class OrderListRequestModel
{
}
