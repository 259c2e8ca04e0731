/*
 * A unit row that carries its own barkod_list of StokBirimBarkodListModel entries. Only fiyat and
 * stok_id are nullable, so every other number defaults to zero when not supplied.
 */
namespace QUAVINEXModels.Models.Api;

public class StokBirimListModel
{
    public List<StokBirimBarkodListModel> barkod_list { get; set; }
    public string barkod_tip { get; set; }
    public string birim { get; set; }
    public double birim_carpan { get; set; }
    public string carpan_str { get; set; }
    public int cikan { get; set; }
    public int ekbirim { get; set; }
    public double? fiyat { get; set; }
    /// <summary>
    /// giren is a double while cikan and kalan are ints, so only giren keeps a fractional amount.
    /// </summary>
    public double giren { get; set; }
    public int kalan { get; set; }
    public string lot_adi { get; set; }
    public bool silinebilir_mi { get; set; }
    public string stok_ana_birim { get; set; }
    public int? stok_id { get; set; }
}
