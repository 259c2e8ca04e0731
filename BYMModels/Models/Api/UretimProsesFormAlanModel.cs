namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' UretimProsesFormAlanModel.
/// </summary>
public class UretimProsesFormAlanModel : QUAVINEXModels.Models.Api.UretimProsesFormAlanModel
{
}
