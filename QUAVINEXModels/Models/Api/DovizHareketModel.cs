namespace QUAVINEXModels.Models.Api;

public class DovizHareketModel
{
}
