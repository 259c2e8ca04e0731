namespace QUAVINEXModels.Models.Api;

public class TalepModel
{
}
