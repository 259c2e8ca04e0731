namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' CariListModel.
/// </summary>
public class CariListModel : QUAVINEXModels.Models.Api.CariListModel
{
}
