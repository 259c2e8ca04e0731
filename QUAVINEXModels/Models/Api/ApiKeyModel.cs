namespace QUAVINEXModels.Models.Api;

public class ApiKeyModel
{
}
