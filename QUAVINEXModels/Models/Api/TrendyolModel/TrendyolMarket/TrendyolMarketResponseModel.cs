/*
 * Pairs a boolean durum, false unless set, with a message string that stays null until assigned.
 */
namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;

public class TrendyolMarketResponseModel
{
    public bool durum { get; set; }
    public string message { get; set; }
}
