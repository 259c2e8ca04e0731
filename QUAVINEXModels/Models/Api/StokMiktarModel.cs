/*
 * A quantity row in which kalan, min_stok and satis_fiyati are non-nullable doubles, and only
 * stokId may be null.
 */
namespace QUAVINEXModels.Models.Api;

public class StokMiktarModel
{
    public int id { get; set; }
    public double kalan { get; set; }
    public double min_stok { get; set; }
    public double satis_fiyati { get; set; }
    public int? stokId { get; set; }
}
