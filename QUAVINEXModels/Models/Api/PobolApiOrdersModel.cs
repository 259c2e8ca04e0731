namespace QUAVINEXModels.Models.Api;

public class PobolApiOrdersModel
{
}
