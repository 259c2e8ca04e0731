/*
 * Describes one monthly row keyed by AyString and yil. The lowercase yil and the KDV casing differ
 * from AylaraGoreSatisRaporuModel, so code reading both must use each class's own spelling.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AylaraGoreAlimRaporuModel
{
    public string AyString { get; set; }
    public double GenelTutar { get; set; }
    public double IadeMiktar { get; set; }
    public double KDVHaricNetTutar { get; set; }
    public double KDVTutari { get; set; }
    public double Miktar { get; set; }
    public double NetMiktar { get; set; }
    public int yil { get; set; }
}
