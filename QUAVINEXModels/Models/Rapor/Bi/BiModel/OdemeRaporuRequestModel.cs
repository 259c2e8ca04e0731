/*
 * Filter input: a start and end date, plus Subeler and Turler id lists that stay null unless
 * assigned.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class OdemeRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> Subeler { get; set; }
    public List<int> Turler { get; set; }
}
