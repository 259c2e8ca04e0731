/*
 * orderDate and lastModifiedDate are longs, but estimatedDeliveryStartDate and
 * estimatedDeliveryEndDate are strings. totalPrice, totalDiscount and totalCargo are strings too,
 * so they need parsing before arithmetic.
 */
namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;

public class TrendyolGoMarketOrderModel
{
    /// <summary>
    /// r1Aktarim is the only bool. Flags such as isCourierNearby and sellerAccepted are strings.
    /// </summary>
    public bool r1Aktarim { get; set; }
    public string currencyCode { get; set; }
    public string deliveryModel { get; set; }
    public string estimatedDeliveryEndDate { get; set; }
    public string estimatedDeliveryStartDate { get; set; }
    public string id { get; set; }
    public string isCourierNearby { get; set; }
    public long lastModifiedDate { get; set; }
    public long orderDate { get; set; }
    public string orderId { get; set; }
    public string orderNumber { get; set; }
    public string packageStatus { get; set; }
    public string prevStatus { get; set; }
    public string scheduleType { get; set; }
    public string sellerAccepted { get; set; }
    public string sellerId { get; set; }
    public string storeId { get; set; }
    public string timeSlotId { get; set; }
    public string totalCargo { get; set; }
    public string totalDiscount { get; set; }
    public string totalPrice { get; set; }
    public string zoneId { get; set; }
}
