namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' RaporModel.
/// </summary>
public class RaporModel : QUAVINEXModels.Models.Api.RaporModel
{
    public string dosya { get; set; }
}
