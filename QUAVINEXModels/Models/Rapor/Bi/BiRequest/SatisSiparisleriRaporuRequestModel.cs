/*
 * Filter input: a date range, a Subeler id list, and a SiparisDurumu int that defaults to zero.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class SatisSiparisleriRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public int SiparisDurumu { get; set; }
    public List<int> Subeler { get; set; }
}
