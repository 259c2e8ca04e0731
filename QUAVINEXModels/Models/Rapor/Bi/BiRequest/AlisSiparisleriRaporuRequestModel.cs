/*
 * Filter input holding a date range and a Subeler id list that starts null.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class AlisSiparisleriRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> Subeler { get; set; }
}
