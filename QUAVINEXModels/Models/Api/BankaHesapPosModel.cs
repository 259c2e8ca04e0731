namespace QUAVINEXModels.Models.Api;

public class BankaHesapPosModel
{
}
