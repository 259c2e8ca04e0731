namespace QUAVINEXModels.Models.Api;

public class PobolToR1RequestModel
{
}
