namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' ZorunluAlanlarModel.
/// </summary>
public class ZorunluAlanlarModel : QUAVINEXModels.Models.Api.ZorunluAlanlarModel
{
}
