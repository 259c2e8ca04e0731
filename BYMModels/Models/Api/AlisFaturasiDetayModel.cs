namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' AlisFaturasiDetayModel.
/// </summary>
public class AlisFaturasiDetayModel : QUAVINEXModels.Models.Api.AlisFaturasiDetayModel
{
}
