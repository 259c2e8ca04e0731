namespace BYMModels.Models.Api.AB;

/// <summary>
/// The same record as QUAVINEXModels' UretimEmriMamulModel.
/// </summary>
public class UretimEmriMamulModel : QUAVINEXModels.Models.Api.UretimEmriMamulModel
{
}
