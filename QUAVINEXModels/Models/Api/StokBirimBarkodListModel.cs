/*
 * One entry of StokBirimListModel.barkod_list: three strings and a fiyat that stays null when
 * absent.
 */
namespace QUAVINEXModels.Models.Api;

public class StokBirimBarkodListModel
{
    public string barkod { get; set; }
    public string barkod_tip { get; set; }
    public string birim { get; set; }
    public double? fiyat { get; set; }
}
