namespace QUAVINEXModels.Models.Api;

public class CariHareketResultModels
{
    public decimal Alacak { get; set; }
    public decimal Borc { get; set; }
}
