namespace QUAVINEXModels.Models.Api;

public class AboneModel
{
}
