/*
 * Describes one report row per Sube with double amounts and quantities, each 0 when missing; no
 * value is derived from another here.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AlisSiparisleriRaporuModel
{
    public double GenelTutar { get; set; }
    public double KdvHaricNetTutar { get; set; }
    public double KdvTutari { get; set; }
    public double Miktar { get; set; }
    public double NetMiktar { get; set; }
    public double OdemeMiktari { get; set; }
    public string Sube { get; set; }
    public double Tutar { get; set; }
}
