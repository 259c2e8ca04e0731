/*
 * Filter input holding a date range and the Musteriler id list, null unless set.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class MusteriBazliSatisRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> Musteriler { get; set; }
}
