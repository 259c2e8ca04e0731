/*
 * Bundles a content list of TrendyolGoMarketOrderModel orders with the int ambar_id, cari_id and
 * sube_id and an onay flag into one request. content has no initializer, so it is null until a
 * caller assigns a list, and the three ids read 0 when left unset.
 */
namespace QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;

public class TrendyolToR1RequestModel
{
    public int ambar_id { get; set; }
    public int cari_id { get; set; }
    public List<TrendyolGoMarketOrderModel> content { get; set; }
    public bool onay { get; set; }
    public int sube_id { get; set; }
}
