namespace QUAVINEXModels.Models.Api;

public class BankaSubeModel
{
}
