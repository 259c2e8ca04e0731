namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' FListemModel.
/// </summary>
public class FListemModel : QUAVINEXModels.Models.Api.FListemModel
{
}
