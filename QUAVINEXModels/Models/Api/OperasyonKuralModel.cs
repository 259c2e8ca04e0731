namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralModel
{
}
