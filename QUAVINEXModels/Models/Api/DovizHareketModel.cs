namespace QUAVINEXModels.Models.Api;

public class DovizHareketModel
{
    public decimal alacak { get; set; }
    public decimal borc { get; set; }
}
