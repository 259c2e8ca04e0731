namespace QUAVINEXModels.Models.Api;

public class CariCalisanModel
{
}
