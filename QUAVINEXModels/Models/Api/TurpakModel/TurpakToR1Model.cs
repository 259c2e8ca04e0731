namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakToR1Model
{
}
