using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>
/// A cash box's statement as rapor/kasa/rapor answers it (also a row of the daily statement and of the
/// box totals): the box, the dates asked, the totals and the balance at the end.
/// </summary>
public class KasaRaporuModel : IReportModel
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
