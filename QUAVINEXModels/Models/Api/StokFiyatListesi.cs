/*
 * A price record in which fiyat is always a double, while the doviz fields may be null.
 */
namespace QUAVINEXModels.Models.Api;

public class StokFiyatListesi
{
    public int stok_id { get; set; }
    public string doviz_adi { get; set; }
    public int? doviz_id { get; set; }
    public double? doviz_kur { get; set; }
    public double fiyat { get; set; }
    public string kdvdh { get; set; }
}
