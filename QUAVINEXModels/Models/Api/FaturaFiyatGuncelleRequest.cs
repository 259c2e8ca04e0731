namespace QUAVINEXModels.Models.Api;

public class FaturaFiyatGuncelleRequest
{
    public string stok { get; set; }
    public int tur { get; set; }
}
