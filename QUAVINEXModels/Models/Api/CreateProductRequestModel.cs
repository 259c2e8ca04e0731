namespace QUAVINEXModels.Models.Api;

public class CreateProductRequestModel
{
}
