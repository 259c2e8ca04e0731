namespace BYMModels.Models.Api;

/// <summary>
/// The currency row as the BYM screens read it: the same fields as its QUAVINEXModels namesake.
/// </summary>
public class DovizResultModel : QUAVINEXModels.Models.Api.DovizResultModel
{
}
