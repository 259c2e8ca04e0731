namespace QUAVINEXModels.Models.Api;

public class MakineModel
{
}
