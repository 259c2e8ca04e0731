/*
 * Result row with non-null alacak and borc doubles, nullable bakiye and tutar, integer yer_id and
 * yer_tur, and kayit and degistirilme audit values stored as separate date and time strings rather
 * than DateTime.
 */
namespace QUAVINEXModels.Models.Api;

public class KasaHareketResultModel
{
    public double alacak { get; set; }
    public double borc { get; set; }
    public int yer_id { get; set; }
    public int yer_tur { get; set; }
    public string aciklama { get; set; }
    /// <summary>
    /// bakiye is nullable while alacak and borc are not, so a missing bakiye stays null but a
    /// missing side reads 0.
    /// </summary>
    public double? bakiye { get; set; }
    public string belge_no { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public string islem_turu { get; set; }
    public string islem_yeri { get; set; }
    public string kasa_adi { get; set; }
    public string kasa_kodu { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public int? ref_id { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public string tur_adi { get; set; }
    public double? tutar { get; set; }
}
