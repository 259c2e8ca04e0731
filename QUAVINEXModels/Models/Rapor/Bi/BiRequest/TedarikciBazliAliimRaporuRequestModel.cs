/*
 * Filter input holding a date range and a TedarikciList id list, null unless set.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class TedarikciBazliAliimRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> TedarikciList { get; set; }
}
