namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolClosetSku.Response;

public class TrendyolMarketProductContent
{
}
