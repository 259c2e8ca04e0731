/*
 * Plain data row labelled by the Cari text, carrying three double totals with no validation or
 * rounding.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class MusteriBazliSatisRaporuModel
{
    public string Cari { get; set; }
    public double GenelTutar { get; set; }
    public double KDVHaricNetTutar { get; set; }
    public double NetMiktar { get; set; }
}
