/*
 * Describes one row per Sube with GenelTutar, KDVHaricNetTutar and Miktar doubles.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class IsyeriBazliSatisRaporuModel
{
    public double GenelTutar { get; set; }
    public double KDVHaricNetTutar { get; set; }
    public double Miktar { get; set; }
    public string Sube { get; set; }
}
