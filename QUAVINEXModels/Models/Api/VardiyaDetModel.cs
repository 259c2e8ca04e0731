namespace QUAVINEXModels.Models.Api;

public class VardiyaDetModel
{
}
