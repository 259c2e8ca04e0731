/*
 * Filter input holding a date range and an islem_subesi list with no initializer, so it is null
 * until assigned.
 */
namespace QUAVINEXModels.Models.Rapor;

public class UretimDetayRaporuRequestModel
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public List<int> islem_subesi { get; set; }
}
