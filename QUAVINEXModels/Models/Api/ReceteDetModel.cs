namespace QUAVINEXModels.Models.Api;

public class ReceteDetModel
{
}
