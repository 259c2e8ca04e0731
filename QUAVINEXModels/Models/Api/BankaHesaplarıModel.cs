namespace QUAVINEXModels.Models.Api;

public class BankaHesaplarıModel
{
}
