/*
 * Describes one monthly row keyed by AyString and Yil, with double amounts that read 0 when
 * missing.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AylaraGoreSatisRaporuModel
{
    public string AyString { get; set; }
    public double GenelTutar { get; set; }
    public double IadeMiktar { get; set; }
    public double KdvHaricNetTutar { get; set; }
    public double KdvTutari { get; set; }
    public double Miktar { get; set; }
    public double NetMiktar { get; set; }
    public int Yil { get; set; }
}
