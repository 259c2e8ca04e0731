/*
 * One detail row of StokFiyatListesiModel.StokFiyatDetay. Most numbers are nullable doubles, but
 * EAlisFiyat, EDipFiyat, ESatisFiyat, OrtalamaMaliyet and sbrmmik are strings, so they arrive as
 * text.
 */
namespace QUAVINEXModels.Models.Api;

public class StokFiyatListeKayitlariDetayModel
{
    public string AlisDovizAd { get; set; }
    public int? AlisDovizi { get; set; }
    public string Birim { get; set; }
    public double? BrAlFiyat { get; set; }
    public double? BrSatFiyat { get; set; }
    public double? DipFiyat { get; set; }
    public string EAlisFiyat { get; set; }
    public string EDipFiyat { get; set; }
    public string ESatisFiyat { get; set; }
    /// <summary>
    /// Ofiyat1 to Ofiyat6 are six separate nullable slots rather than a collection, so a seventh
    /// would need a new property.
    /// </summary>
    public double? Ofiyat1 { get; set; }
    public double? Ofiyat2 { get; set; }
    public double? Ofiyat3 { get; set; }
    public double? Ofiyat4 { get; set; }
    public double? Ofiyat5 { get; set; }
    public double? Ofiyat6 { get; set; }
    public string OrtalamaMaliyet { get; set; }
    public string SatisDovizAd { get; set; }
    public int? SatisDovizi { get; set; }
    public string sbrmmik { get; set; }
    public int? sira { get; set; }
    public int? sirano { get; set; }
    public double? SonMaliyet { get; set; }
    public string StokAdi { get; set; }
    public int? StokId { get; set; }
    public string StokKodu { get; set; }
}
