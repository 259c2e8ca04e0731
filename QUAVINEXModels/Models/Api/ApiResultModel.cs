namespace QUAVINEXModels.Models.Api;

public class ApiResultModel<T>
{
}
