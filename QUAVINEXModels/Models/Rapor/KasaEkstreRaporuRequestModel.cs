/*
 * Filter input: a date range, the Kasalar and Subeler lists that start null, and the Siralaam and
 * Tur ints, which default to zero.
 */
namespace QUAVINEXModels.Models.Rapor;

public class KasaEkstreRaporuRequestModel
{
    public DateTime Baslangic_Tarihi { get; set; }
    public DateTime Bitis_Tarihi { get; set; }
    public List<int> Kasalar { get; set; }
    public int Siralaam { get; set; }
    public List<int> Subeler { get; set; }
    public int Tur { get; set; }
}
