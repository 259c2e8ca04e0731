/*
 * Filter input: a date range, id lists for document type, customer, stock, branch and product
 * group, and a Marka string list, each null until assigned.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class UrunBazliSatisRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public List<int> BelgeTurId { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> CariId { get; set; }
    public List<string> Marka { get; set; }
    public List<int> StokId { get; set; }
    public List<int> Subeler { get; set; }
    public List<int> UrunGrup { get; set; }
}
