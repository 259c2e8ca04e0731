namespace BYMModels.Models.Api.AB;

/// <summary>
/// The same record as QUAVINEXModels' UretimEmriRotaYonetimiModel.
/// </summary>
public class UretimEmriRotaYonetimiModel : QUAVINEXModels.Models.Api.UretimEmriRotaYonetimiModel
{
}
