/*
 * Filter input: date range, currency and page ints, and three id lists that start as empty lists
 * rather than null.
 */
namespace QUAVINEXModels.Models.Rapor;

public class FaturaGrafikSatisRaporuRequest
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public int doviz_birimi { get; set; }
    public List<int> islem_subesi { get; set; } = new();
    public List<int> islem_turu { get; set; } = new();
    public int page_index { get; set; }
    public List<int> stok_turu { get; set; } = new();
}
