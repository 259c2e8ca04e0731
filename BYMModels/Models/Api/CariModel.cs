namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' CariModel.
/// </summary>
public class CariModel : QUAVINEXModels.Models.Api.CariModel
{
}
