/*
 * Describes one row with a Tutar, a Cari, two non-nullable dates and an int durumId that reads 0
 * when unset.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class CekSenetDurumuModel
{
    public double Tutar { get; set; }
    public string Cari { get; set; }
    public DateTime TanzimTarihi { get; set; }
    public DateTime VadeTarihi { get; set; }
    public int durumId { get; set; }
}
