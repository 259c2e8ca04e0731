/*
 * Report request with two optional dates (BasTarih, BitTarih), an int KasaId and an optional
 * Siralama.
 */
namespace BYMModels.Models.Rapor;

public class KasaEkstreRaporuRequest
{
    public DateTime? BasTarih { get; set; }
    public DateTime? BitTarih { get; set; }
    public int KasaId { get; set; }
    public int? Siralama { get; set; }
}
