/*
 * Pairs a unit list with a stok card, which starts as a new StokModel.
 */
namespace BYMModels.Models.Api;

public class StokInsertModel
{
    public List<StokBirimListModel> birim_listesi { get; set; }
    public StokModel stok { get; set; } = new StokModel();
}
