namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' DovizResultModel.
/// </summary>
public class DovizResultModel : QUAVINEXModels.Models.Api.DovizResultModel
{
}
