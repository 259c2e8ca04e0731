namespace QUAVINEXModels.Models.Api;

public class CariHareketFaturaModel
{
}
