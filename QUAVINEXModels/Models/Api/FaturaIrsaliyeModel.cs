namespace QUAVINEXModels.Models.Api;

public class FaturaIrsaliyeModel
{
}
