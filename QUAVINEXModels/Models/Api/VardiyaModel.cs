namespace QUAVINEXModels.Models.Api;

public class VardiyaModel
{
}
