namespace QUAVINEXModels.Models.Rapor;

public class CariHesapEkstresiStokDetayli
{
    public string ekstre { get; set; }
}
