/*
 * A detail row whose id, sira, tur and v_tarih are non-nullable, so they read 0 or
 * DateTime.MinValue when unset, while the amounts, doviz_kur and kod stay null when absent.
 */
namespace QUAVINEXModels.Models.Api;

public class CariVirmanDetayModel
{
    public string aciklama { get; set; }
    public double? alacak { get; set; }
    public double? borc { get; set; }
    public string cari_ad { get; set; }
    public string cari_kod { get; set; }
    public double? doviz_kur { get; set; }
    public double? doviz_tutar { get; set; }
    public int id { get; set; }
    public int? kod { get; set; }
    public int sira { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public DateTime v_tarih { get; set; }
}
