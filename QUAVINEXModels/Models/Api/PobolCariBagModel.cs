namespace QUAVINEXModels.Models.Api;

public class PobolCariBagModel
{
}
