/*
 * A query shape in which the bool flags default to false and page, size, startDate and endDate
 * default to zero. startDate and endDate are ints here, unlike the long dates in
 * TrendyolMarketRequestSiparisModel.
 */
namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolClosetSku.Request;

public class TrendyolMarketRequestModel
{
    public bool approved { get; set; }
    public bool archived { get; set; }
    public string barcode { get; set; }
    public bool blacklisted { get; set; }
    public List<long> brandIds { get; set; }
    public string dateQueryType { get; set; }
    public int endDate { get; set; }
    public bool onSale { get; set; }
    public int page { get; set; }
    public string productMainId { get; set; }
    public bool rejected { get; set; }
    public int size { get; set; }
    public int startDate { get; set; }
    public string stockCode { get; set; }
    public int supplierId { get; set; }
}
