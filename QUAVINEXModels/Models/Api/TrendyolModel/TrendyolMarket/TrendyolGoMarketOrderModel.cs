namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;

public class TrendyolGoMarketOrderModel
{
}
