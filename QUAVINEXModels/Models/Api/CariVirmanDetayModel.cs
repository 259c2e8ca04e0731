namespace QUAVINEXModels.Models.Api;

public class CariVirmanDetayModel
{
    public string aciklama { get; set; }
    public decimal? alacak { get; set; }
    public decimal? borc { get; set; }
    public string cari_ad { get; set; }
    public string cari_kod { get; set; }
    public decimal? doviz_kur { get; set; }
    public decimal? doviz_tutar { get; set; }
    public int id { get; set; }
    public int? kod { get; set; }
    public int sira { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public DateTime v_tarih { get; set; }
}
