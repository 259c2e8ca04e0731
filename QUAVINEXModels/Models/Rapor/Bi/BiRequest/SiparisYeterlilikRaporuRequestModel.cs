/*
 * Date range plus a Subeler id list; the list has no initializer, so it starts null.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class SiparisYeterlilikRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> Subeler { get; set; }
}
