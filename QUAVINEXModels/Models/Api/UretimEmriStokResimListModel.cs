/*
 * Describes one stock image by id, orjinal_url, an optional sira and stok_ fields;
 * UretimResimListModel uses it for both mamul_resim and sarf_resim.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriStokResimListModel
{
    public int id { get; set; }
    public string orjinal_url { get; set; }
    public int? sira { get; set; }
    public string stok_aciklama { get; set; }
    public string stok_adi { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
}
