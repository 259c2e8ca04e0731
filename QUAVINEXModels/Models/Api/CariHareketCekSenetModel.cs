namespace QUAVINEXModels.Models.Api;

public class CariHareketCekSenetModel
{
}
