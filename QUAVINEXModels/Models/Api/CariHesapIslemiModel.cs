namespace QUAVINEXModels.Models.Api;

public class CariHesapIslemiModel
{
}
