namespace QUAVINEXModels.Models.Api;

public class StokFiyatListesi
{
}
