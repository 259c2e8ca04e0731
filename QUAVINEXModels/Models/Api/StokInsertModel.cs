/*
 * Only stok is created on construction. birim_listesi, resim and jetstok start null.
 */
namespace QUAVINEXModels.Models.Api;

public class StokInsertModel
{
    public List<StokBirimListModel> birim_listesi { get; set; }
    public JetStokBagModel jetstok { get; set; }
    public List<StokResimModel> resim { get; set; }
    public StokModel stok { get; set; } = new StokModel();
}
