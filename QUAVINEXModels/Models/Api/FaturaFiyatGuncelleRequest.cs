namespace QUAVINEXModels.Models.Api;

public class FaturaFiyatGuncelleRequest
{
    public StokModel stok { get; set; }
    public int tur { get; set; }
}
