/*
 * Filter input made of a date range and a Subeler id list that stays null until assigned.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class IsyeriBazliSatisRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> Subeler { get; set; }
}
