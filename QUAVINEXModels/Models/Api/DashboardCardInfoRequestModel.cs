/*
 * Both dates and doviz_id are non-nullable, so omitted values arrive as DateTime.MinValue or 0.
 */
namespace QUAVINEXModels.Models.Api;

public class DashboardCardInfoRequestModel
{
    public DateTime baslangic_tarihi { get; set; }
    public DateTime bitis_tarihi { get; set; }
    public int doviz_id { get; set; }
}
