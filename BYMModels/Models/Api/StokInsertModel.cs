namespace BYMModels.Models.Api;

public class StokInsertModel
{
    public List<BYMModels.Models.Api.StokBirimListModel> birim_listesi { get; set; }
    public BYMModels.Models.Api.StokModel stok { get; set; }
}
