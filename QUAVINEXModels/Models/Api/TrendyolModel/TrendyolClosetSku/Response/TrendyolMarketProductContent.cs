/*
 * One element of TrendyolMarketProductResponseModel.content. createDateTime and lastUpdateDate are
 * longs, not DateTime, so converting them falls to whoever reads the model. The ids are of mixed
 * types: brandId is a long, while stockId, supplierId, productContentId and pimCategoryId are
 * strings.
 */
namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolClosetSku.Response;

public class TrendyolMarketProductContent
{
    public bool approved { get; set; }
    public string barcode { get; set; }
    public string brand { get; set; }
    public long brandId { get; set; }
    public string categoryName { get; set; }
    public string color { get; set; }
    public long createDateTime { get; set; }
    public string description { get; set; }
    public double dimensionalWeight { get; set; }
    public string gender { get; set; }
    public bool hasActiveCampaign { get; set; }
    public long lastUpdateDate { get; set; }
    /// <summary>
    /// listPrice and salePrice are non-nullable doubles, and quantity and vatRate are ints, so
    /// missing values become zero.
    /// </summary>
    public double listPrice { get; set; }
    public bool locked { get; set; }
    public bool lockedByUnSuppliedReason { get; set; }
    public bool onsale { get; set; }
    public string pimCategoryId { get; set; }
    public string platformListingId { get; set; }
    public string productCode { get; set; }
    public string productContentId { get; set; }
    public string productMainId { get; set; }
    public string productUrl { get; set; }
    public int quantity { get; set; }
    public double salePrice { get; set; }
    public string size { get; set; }
    public string stockCode { get; set; }
    public string stockId { get; set; }
    public string stockUnitType { get; set; }
    public string supplierId { get; set; }
    public string title { get; set; }
    public int vatRate { get; set; }
    public int version { get; set; }
}
