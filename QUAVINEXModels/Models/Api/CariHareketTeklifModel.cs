namespace QUAVINEXModels.Models.Api;

public class CariHareketTeklifModel
{
}
