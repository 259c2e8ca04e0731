namespace QUAVINEXModels.Models.Api;

public class UretimResimModel
{
}
