/*
 * Filter input: a date range plus PersonelIds and SubeIds lists, both null until assigned.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class PersonelBazliSatisRaporuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> PersonelIds { get; set; }
    public List<int> SubeIds { get; set; }
}
