namespace QUAVINEXModels.Models.Api;

public class StokMiktarModel
{
}
