namespace QUAVINEXModels.Models.Api;

public class TalepBilgiModel
{
}
