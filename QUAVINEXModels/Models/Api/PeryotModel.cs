namespace QUAVINEXModels.Models.Api;

public class PeryotModel
{
}
