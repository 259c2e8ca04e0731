namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' UretimProsesFormModel.
/// </summary>
public class UretimProsesFormModel : QUAVINEXModels.Models.Api.UretimProsesFormModel
{
    public new List<UretimProsesFormAlanModel> alan_list { get; set; }
}
