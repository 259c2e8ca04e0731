namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' ReceteModel.
/// </summary>
public class ReceteModel : QUAVINEXModels.Models.Api.ReceteModel
{
}
