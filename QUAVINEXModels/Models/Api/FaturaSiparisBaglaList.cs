/*
 * Row keyed by id and tur; miktar, kapanan and kalan are separate doubles, and nothing here
 * computes one from the others.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaSiparisBaglaList
{
    public int id { get; set; }
    public int tur { get; set; }
    // The members the invoice's linked-order popup's columns show.
    public int sira { get; set; }
    /// <summary>
    /// tarih is the only nullable non-string value; the numeric columns read 0 when absent.
    /// </summary>
    public DateTime? tarih { get; set; }
    public string? stok_kodu { get; set; }
    public string? stok_adi { get; set; }
    public double miktar { get; set; }
    public double kapanan { get; set; }
    public double kalan { get; set; }
    public string? cari_kodu { get; set; }
    public string? cari_adi { get; set; }
    public double birim_fiyat { get; set; }
    public double kdv { get; set; }
    public double isk { get; set; }
    public string? belge_no { get; set; }
}
