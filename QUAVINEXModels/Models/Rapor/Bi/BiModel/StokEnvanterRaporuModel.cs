/*
 * One stock row for an inventory report: codes, group texts, prices, and up to two extra units,
 * with per-warehouse remainders kept in a dictionary.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class StokEnvanterRaporuModel
{
    public double AlKdvOr { get; set; }
    public double AlisFiyat { get; set; }
    /// <summary>
    /// AmbarKalanlar maps a string key to one double and is null until assigned.
    /// </summary>
    public Dictionary<string, double> AmbarKalanlar { get; set; }
    public string Barkod { get; set; }
    public string Birim { get; set; }
    public string Birim1 { get; set; }
    /// <summary>
    /// Birim1Carpan and Birim2Carpan are nullable, so a missing multiplier stays null rather than
    /// reading zero.
    /// </summary>
    public double? Birim1Carpan { get; set; }
    public string Birim2 { get; set; }
    public double? Birim2Carpan { get; set; }
    public string Grup { get; set; }
    public string Grup1 { get; set; }
    public string Grup2 { get; set; }
    public string Grup3 { get; set; }
    public string Grup4 { get; set; }
    public string Grup5 { get; set; }
    public string Kod { get; set; }
    public double SatisFiyat { get; set; }
    /// <summary>
    /// StokAadi and StokAdi are two separate properties, and each must be set on its own.
    /// </summary>
    public string StokAadi { get; set; }
    public string StokAdi { get; set; }
}
