namespace BYMModels.Models.Rapor;

/// <summary>
/// The statement of one cash box as rapor/kasa/ekstre answers it; the report's layout binds these
/// fields (the box, the dates asked, the totals and the balance at the end).
/// </summary>
public class KasaEkstreRaporu
{
    public int? KasaId { get; set; }
    public string kasa_kodu { get; set; }
    public string kasa_adi { get; set; }
    public DateTime? BasTarih { get; set; }
    public DateTime? BitTarih { get; set; }
    public double? ToplamBorc { get; set; }
    public double? ToplamAlacak { get; set; }
    public double? Bakiye { get; set; }
}
