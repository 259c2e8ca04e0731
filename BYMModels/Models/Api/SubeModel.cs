namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' SubeModel.
/// </summary>
public class SubeModel : QUAVINEXModels.Models.Api.SubeModel
{
}
