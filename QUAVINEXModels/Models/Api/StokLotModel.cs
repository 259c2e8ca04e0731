namespace QUAVINEXModels.Models.Api;

public class StokLotModel
{
}
