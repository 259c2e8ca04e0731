/*
 * A paging and filter shape with long startDate, endDate and supplierId, unlike the int ones in
 * TrendyolMarketRequestModel.
 */
namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;

public class TrendyolMarketRequestSiparisModel
{
    public long endDate { get; set; }
    public int page { get; set; }
    public int size { get; set; }
    public string sortDirection { get; set; }
    public long startDate { get; set; }
    public string status { get; set; }
    public long supplierId { get; set; }
}
