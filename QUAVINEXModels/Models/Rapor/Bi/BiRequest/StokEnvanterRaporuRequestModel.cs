/*
 * Filter input: a date range, a StokId list, and nullable Grup and UrunGrup ints that stay null
 * when unset.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class StokEnvanterRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public int? Grup { get; set; }
    public List<int> StokId { get; set; }
    public int? UrunGrup { get; set; }
}
