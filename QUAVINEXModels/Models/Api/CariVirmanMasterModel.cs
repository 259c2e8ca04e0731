/*
 * A header record that CariVirmanModel pairs with a list of CariVirmanDetayModel rows.
 */
namespace QUAVINEXModels.Models.Api;

public class CariVirmanMasterModel
{
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public int? proje { get; set; }
    public int? sube_id { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    /// <summary>
    /// degistirilme_tarihi, degistirilme_saati, kayit_tarihi and kayit_saati are strings rather
    /// than DateTime, so their contents pass through unparsed; only tarih is a typed date.
    /// </summary>
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
}
