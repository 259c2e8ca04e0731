namespace QUAVINEXModels.Models.Api;

public class GrupTurModel
{
}
