/*
 * A filter with a non-nullable date range and int ids. The Depo and HareketKod lists start null,
 * not empty, unless the caller sets them.
 */
namespace QUAVINEXModels.Models.Api;

public class StokFaturaHareketRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public int BelgeTuru { get; set; }
    public DateTime BitisTarihi { get; set; }
    public int CariHesapTuru { get; set; }
    public int CariId { get; set; }
    public List<int> Depo { get; set; }
    public List<int> HareketKod { get; set; }
    public int StokId { get; set; }
}
