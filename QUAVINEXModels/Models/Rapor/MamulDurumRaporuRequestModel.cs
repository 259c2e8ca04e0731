/*
 * Filter input with a date range and four lists, mamul_birimi of strings and the rest of ints;
 * each starts empty, so callers can add to them without a null check.
 */
namespace QUAVINEXModels.Models.Rapor;

public class MamulDurumRaporuRequestModel
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public List<string> mamul_birimi { get; set; } = new();
    public List<int> stok { get; set; } = new();
    public List<int> stok_tur { get; set; } = new();
    public List<int> uretim_durumu { get; set; } = new();
}
