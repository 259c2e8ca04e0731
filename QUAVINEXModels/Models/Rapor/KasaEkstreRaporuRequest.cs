/*
 * Request carrying a single KasaId int, which is zero when omitted.
 */
namespace QUAVINEXModels.Models.Rapor;

public class KasaEkstreRaporuRequest
{
    public int KasaId { get; set; }
}
