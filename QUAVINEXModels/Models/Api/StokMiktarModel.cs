namespace QUAVINEXModels.Models.Api;

public class StokMiktarModel
{
    public string id { get; set; }
    public double kalan { get; set; }
    public double min_stok { get; set; }
    public decimal satis_fiyati { get; set; }
    public string stokId { get; set; }
}
