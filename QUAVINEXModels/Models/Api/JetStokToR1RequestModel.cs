/*
 * Request carrying an order_list of JetStokOrderModel, integer ambar_id, sube_id and belge_tur
 * values, and a bool onay.
 */
namespace QUAVINEXModels.Models.Api;

public class JetStokToR1RequestModel
{
    public int ambar_id { get; set; }
    public int belge_tur { get; set; }
    public bool onay { get; set; }
    public List<JetStokOrderModel> order_list { get; set; }
    public int sube_id { get; set; }
}
