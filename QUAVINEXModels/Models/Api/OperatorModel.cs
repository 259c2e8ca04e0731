namespace QUAVINEXModels.Models.Api;

public class OperatorModel
{
}
