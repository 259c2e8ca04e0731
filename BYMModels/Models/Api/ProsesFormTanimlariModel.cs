namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' ProsesFormTanimlariModel.
/// </summary>
public class ProsesFormTanimlariModel : QUAVINEXModels.Models.Api.ProsesFormTanimlariModel
{
}
