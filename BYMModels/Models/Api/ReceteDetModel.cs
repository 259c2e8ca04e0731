namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' ReceteDetModel.
/// </summary>
public class ReceteDetModel : QUAVINEXModels.Models.Api.ReceteDetModel
{
}
