namespace QUAVINEXModels.Models.Api;

public class PobolStokBagModel
{
    public StokModel stok { get; set; }
}
