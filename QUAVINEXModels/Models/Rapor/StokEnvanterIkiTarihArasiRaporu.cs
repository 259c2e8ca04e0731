/*
 * Inventory-between-two-dates report: an IReportModel wrapper whose rapor list holds
 * StokEnvanterIkiTarihArasiList rows, each with code, names, quantity, barcode, prices, six group
 * texts, amount and two optional extra units.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class StokEnvanterIkiTarihArasiRaporu : IReportModel
{
    public List<StokEnvanterIkiTarihArasiList> rapor { get; set; }
}

/// <summary>
/// Every number field here is a non-nullable double, so a missing price or multiplier reads as
/// zero, unlike the nullable multipliers in StokEnvanterRaporuModel.
/// </summary>
public class StokEnvanterIkiTarihArasiList
{
    public string stok_kodu { get; set; }
    public string stok_adi { get; set; }
    public string stok_alternatif_adi { get; set; }
    public double miktar { get; set; }
    public string barkod { get; set; }
    public double alis_fiyati { get; set; }
    public double satis_fiyati { get; set; }
    public double alis_kdv_orani { get; set; }
    public string stok_birim { get; set; }
    public string stok_grup { get; set; }
    public string stok_grup1 { get; set; }
    public string stok_grup2 { get; set; }
    public string stok_grup3 { get; set; }
    public string stok_grup4 { get; set; }
    public string stok_grup5 { get; set; }
    public double tutar { get; set; }
    /// <summary>
    /// An extra unit pairs a name string with a multiplier double; the two stay unlinked, so
    /// setting one leaves the other at its default.
    /// </summary>
    public string stok_1_birim { get; set; }
    public double stok_1_birim_carpan { get; set; }
    public string stok_2_birim { get; set; }
    public double stok_2_birim_carpan { get; set; }
    public double dovizli_alis_fiyati { get; set; }
}
