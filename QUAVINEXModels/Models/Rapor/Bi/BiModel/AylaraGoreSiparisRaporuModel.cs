/*
 * Describes one monthly row keyed by AyString and Yil, with GenelTutar, KDVHaricNetTutar and
 * Miktar.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AylaraGoreSiparisRaporuModel
{
    public string AyString { get; set; }
    public double GenelTutar { get; set; }
    public double KDVHaricNetTutar { get; set; }
    public double Miktar { get; set; }
    public int Yil { get; set; }
}
