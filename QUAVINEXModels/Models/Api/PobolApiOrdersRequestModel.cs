namespace QUAVINEXModels.Models.Api;

public class PobolApiOrdersRequestModel
{
}
