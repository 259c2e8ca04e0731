namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' MaxIdModel.
/// </summary>
public class MaxIdModel : QUAVINEXModels.Models.Api.MaxIdModel
{
}
