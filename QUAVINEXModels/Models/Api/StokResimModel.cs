namespace QUAVINEXModels.Models.Api;

public class StokResimModel
{
}
