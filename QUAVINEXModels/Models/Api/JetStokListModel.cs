namespace QUAVINEXModels.Models.Api;

public class JetStokListModel
{
    public StokModel stok { get; set; }
    public string guncel { get; set; }
}
