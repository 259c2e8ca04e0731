namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' PersonelModel.
/// </summary>
public class PersonelModel : QUAVINEXModels.Models.Api.PersonelModel
{
}
