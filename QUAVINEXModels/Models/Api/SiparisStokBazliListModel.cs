namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one stock-based order list row with quantities, a price, cari identity, extra text
/// fields and a phone value.
/// </summary>
public class SiparisStokBazliListModel
{
    /// <summary>
    /// Every field can be empty: the date and the numbers are nullable and the rest are strings.
    /// </summary>
    public DateTime? tarih { get; set; }
    public string stok_kod { get; set; }
    public string stok_adi { get; set; }
    /// <summary>
    /// kapanan and kalan are stored as supplied; nothing here checks that they add up to miktar.
    /// </summary>
    public double? miktar { get; set; }
    public double? kapanan { get; set; }
    public double? kalan { get; set; }
    public double? birim_fiyat { get; set; }
    public string cari_kod { get; set; }
    public string cari_adi { get; set; }
    public string yazar { get; set; }
    public string yayinevi { get; set; }
    public string satir_aciklama { get; set; }
    public string tel { get; set; }
    public string belge_aciklama { get; set; }
}
