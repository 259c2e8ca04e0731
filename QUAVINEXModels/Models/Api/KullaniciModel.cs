namespace QUAVINEXModels.Models.Api;

public class KullaniciModel
{
}
