namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolClosetSku.Request;

public class TrendyolMarketRequestModel
{
}
