/*
 * Paged request with startDate and endDate as strings and integer marketplace_id and page.
 */
namespace QUAVINEXModels.Models.Api;

public class OrderListRequestModel
{
    public string endDate { get; set; }
    public int marketplace_id { get; set; }
    public int page { get; set; }
    public string startDate { get; set; }
}
