namespace QUAVINEXModels.Models.Api;

public class BankaHesapCekleriModel
{
}
