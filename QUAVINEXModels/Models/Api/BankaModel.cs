namespace QUAVINEXModels.Models.Api;

public class BankaModel
{
}
