namespace QUAVINEXModels.Models.Api;

public class MahalleModel
{
}
