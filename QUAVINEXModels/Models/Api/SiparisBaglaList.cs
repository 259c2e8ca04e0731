namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one row in a list of order lines that can be linked: stock and cari identity,
/// quantities, prices and a document number.
/// </summary>
public class SiparisBaglaList
{
    /// <summary>
    /// id, sira and tur are non-nullable ints that read as 0 when missing.
    /// </summary>
    public int id { get; set; }
    public int sira { get; set; }
    public int tur { get; set; }
    // The members the order-link popup's visible columns show.
    public string? stok_kod { get; set; }
    public string? stok_adi { get; set; }
    /// <summary>
    /// The quantity and price fields are non-nullable doubles, and nothing here derives kalan from
    /// miktar and kapanan, so each holds only what was supplied.
    /// </summary>
    public double miktar { get; set; }
    public double kapanan { get; set; }
    public double kalan { get; set; }
    public string? cari_kod { get; set; }
    public string? cari_adi { get; set; }
    public string? aciklama { get; set; }
    public double birim_fiyat { get; set; }
    public double kdv { get; set; }
    public double iskonto { get; set; }
    public string? belge_no { get; set; }
}
