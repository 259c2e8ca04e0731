/*
 * Row labelled by the Cari text with three double totals; it has the same shape as
 * MusteriBazliSatisRaporuModel but is a separate type.
 */
namespace QUAVINEXModels.Models.Rapor.Stok.StokModel;

public class TedarikciBazliAliimRaporuModel
{
    public string Cari { get; set; }
    public double GenelTutar { get; set; }
    public double KDVHaricNetTutar { get; set; }
    public double NetMiktar { get; set; }
}
