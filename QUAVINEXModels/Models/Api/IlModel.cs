namespace QUAVINEXModels.Models.Api;

public class IlModel
{
}
