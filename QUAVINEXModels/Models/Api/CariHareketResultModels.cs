namespace QUAVINEXModels.Models.Api;

public class CariHareketResultModels
{
    public double Alacak { get; set; }
    public double Borc { get; set; }
}
