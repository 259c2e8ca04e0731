namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' AmbarModel.
/// </summary>
public class AmbarModel : QUAVINEXModels.Models.Api.AmbarModel
{
}
