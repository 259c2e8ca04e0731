namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Cari virman row. alacak, borc, kesin and tarih are nullable; id and tur are required. sube_id is
/// a string.
/// </summary>
public class CariHesapVirmanIslemiListModel
{
    public double? alacak { get; set; }
    public string belge_no { get; set; }
    public double? borc { get; set; }
    public int id { get; set; }
    public int? kesin { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public string tur_adi { get; set; }
    public string aciklama { get; set; }
    public string kod { get; set; }
    public string sube_adi { get; set; }
    public string sube_id { get; set; }
}
