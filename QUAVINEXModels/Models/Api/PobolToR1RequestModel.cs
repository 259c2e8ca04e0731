/*
 * Bundles a list of order records with an ambar_id, a sube_id and an onay flag so they can be sent
 * as one request.
 */
namespace QUAVINEXModels.Models.Api;

public class PobolToR1RequestModel
{
    public int ambar_id { get; set; }
    /// <summary>
    /// onay is a non-nullable bool, so leaving it unset means false.
    /// </summary>
    public bool onay { get; set; }
    /// <summary>
    /// order_list uses the same ApiOrderDatum element type as PobolApiOrdersModel.data, so a
    /// fetched page's list can be assigned here directly.
    /// </summary>
    public List<ApiOrderDatum> order_list { get; set; }
    public int sube_id { get; set; }
}
