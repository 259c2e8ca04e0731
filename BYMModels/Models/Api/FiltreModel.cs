namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' FiltreModel.
/// </summary>
public class FiltreModel : QUAVINEXModels.Models.Api.FiltreModel
{
}
