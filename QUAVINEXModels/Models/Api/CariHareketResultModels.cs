namespace QUAVINEXModels.Models.Api;

public class CariHareketResultModels
{
}
