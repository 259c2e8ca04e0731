namespace QUAVINEXModels.Models.Api;

public class BankaHareketResultModel
{
    public double alacak { get; set; }
    public double borc { get; set; }
    public int yer_id { get; set; }
    public int? yer_tur { get; set; }
}
