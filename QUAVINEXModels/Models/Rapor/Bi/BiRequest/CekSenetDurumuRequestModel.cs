/*
 * Filter input: a date range, the Cariler, Durum and Subeler id lists, and the TarihTuru and Tur
 * ints, which default to zero.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class CekSenetDurumuRequestModel
{
    public DateTime BaslangicTarihi { get; set; }
    public DateTime BitisTarihi { get; set; }
    public List<int> Cariler { get; set; }
    public List<int> Durum { get; set; }
    public List<int> Subeler { get; set; }
    public int TarihTuru { get; set; }
    public int Tur { get; set; }
}
