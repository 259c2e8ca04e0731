/*
 * Empty class used as the element type of StokInsertModel.birim_listesi.
 */
namespace BYMModels.Models.Api;

public class StokBirimListModel
{
}
