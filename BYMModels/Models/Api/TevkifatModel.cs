namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' TevkifatModel.
/// </summary>
public class TevkifatModel : QUAVINEXModels.Models.Api.TevkifatModel
{
}
