namespace QUAVINEXModels.Models.Api;

public class GetRequestModel<T>
{
}
