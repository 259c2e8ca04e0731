namespace QUAVINEXModels.Models.Api;

public class StokturModel
{
}
