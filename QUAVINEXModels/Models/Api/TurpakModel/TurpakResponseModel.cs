namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakResponseModel
{
}
