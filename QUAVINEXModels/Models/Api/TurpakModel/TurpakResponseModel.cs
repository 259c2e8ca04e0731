/*
 * Pairs a boolean durum with a mesaj string; the text field is mesaj here but message in
 * TrendyolMarketResponseModel, so the two responses cannot be read through one property name.
 */
namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakResponseModel
{
    public bool durum { get; set; }
    public string mesaj { get; set; }
}
