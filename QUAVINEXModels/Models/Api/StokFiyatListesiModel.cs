namespace QUAVINEXModels.Models.Api;

public class StokFiyatListesiModel
{
}
