namespace QUAVINEXModels.Models.Api;

public class EBirimModel
{
}
