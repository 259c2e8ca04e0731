namespace QUAVINEXModels.Models.Api;

public class KasaHareketResultModel
{
    public decimal alacak { get; set; }
    public decimal borc { get; set; }
    public int yer_id { get; set; }
    public int yer_tur { get; set; }
}
