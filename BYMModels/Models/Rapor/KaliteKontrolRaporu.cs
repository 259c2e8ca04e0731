namespace BYMModels.Models.Rapor;

/// <summary>
/// The fixed fields of a quality form's report (the test page builds its form type on this one), those of
/// the production form list's report.
/// </summary>
public class KaliteKontrolRaporu : QUAVINEXModels.Models.Rapor.KaliteKontrolRaporu
{
}
