namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakRaporModel
{
}
