namespace QUAVINEXModels.Models.Api;

public class StokBirimBarkodListModel
{
    public string barkod { get; set; }
    public string barkod_tip { get; set; }
    public string birim { get; set; }
    public decimal? fiyat { get; set; }
}
