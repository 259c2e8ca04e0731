namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' FaturaKalemFiyatGetirModel.
/// </summary>
public class FaturaKalemFiyatGetirModel : QUAVINEXModels.Models.Api.FaturaKalemFiyatGetirModel
{
}
