namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;

public class TrendyolToR1RequestModel
{
}
