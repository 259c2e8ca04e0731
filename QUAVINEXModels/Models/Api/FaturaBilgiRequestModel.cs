namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiRequestModel
{
}
