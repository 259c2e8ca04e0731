/*
 * Wraps the content list of product entries. The list starts null.
 */
namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolClosetSku.Response;

public class TrendyolMarketProductResponseModel
{
    public List<TrendyolMarketProductContent> content { get; set; }
}
