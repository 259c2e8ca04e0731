namespace BYMModels.Models.Rapor;

/// <summary>
/// The statement of one cash box as rapor/kasa/ekstre answers it; the report's layout binds these
/// fields (the box, the dates asked, the totals and the balance at the end), those of the cash report.
/// </summary>
public class KasaEkstreRaporu : QUAVINEXModels.Models.Rapor.KasaRaporuModel
{
}
