namespace QUAVINEXModels.Models.Api;

public class BankaGeriOdemeModel
{
}
