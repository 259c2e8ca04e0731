/*
 * Filter input: a date range plus the Stoklar, Subeler and UrunGruplari id lists, each null until
 * assigned.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class UrunBazliAlimRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> Stoklar { get; set; }
    public List<int> Subeler { get; set; }
    public List<int> UrunGruplari { get; set; }
}
