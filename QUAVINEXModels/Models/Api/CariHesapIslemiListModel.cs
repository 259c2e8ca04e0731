namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Cari account transaction row. id and tur are required; mebla, cari_id and tarih are nullable.
/// vade_tarihi is a string, unlike tarih.
/// </summary>
public class CariHesapIslemiListModel
{
    public string aciklama { get; set; }
    public string adi { get; set; }
    public string belge_no { get; set; }
    public int? cari_id { get; set; }
    public int id { get; set; }
    public double? mebla { get; set; }
    public DateTime? tarih { get; set; }
    public string tip { get; set; }
    public string belge_adi { get; set; }
    public string islem_no { get; set; }
    public string kod { get; set; }
    public string proje_adi { get; set; }
    public string sube_adi { get; set; }
    public int tur { get; set; }
    public string vade_tarihi { get; set; }
    public string yer { get; set; }
}
