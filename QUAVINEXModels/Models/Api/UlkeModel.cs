namespace QUAVINEXModels.Models.Api;

public class UlkeModel
{
}
