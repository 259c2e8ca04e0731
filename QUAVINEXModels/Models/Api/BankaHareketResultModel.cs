/*
 * Bank movement row. alacak, borc, tutar and bakiye are non-nullable doubles, so a missing value
 * reads as 0 rather than null. yer_id is required while yer_tur and ref_id are nullable. The three
 * dates are nullable.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaHareketResultModel
{
    /// <summary>
    /// alacak and borc are separate columns; tutar and bakiye stand beside them as independent
    /// values.
    /// </summary>
    public double alacak { get; set; }
    public double borc { get; set; }
    public int yer_id { get; set; }
    public int? yer_tur { get; set; }
    public int id { get; set; }
    public int? ref_id { get; set; }
    public string islem_yeri { get; set; }
    public string islem_turu { get; set; }
    public string islem_adi { get; set; }
    public DateTime? tarih { get; set; }
    public DateTime? vtarih { get; set; }
    public DateTime? ekleme_tarihi { get; set; }
    public string belge_no { get; set; }
    public double tutar { get; set; }
    public string aciklama { get; set; }
    public double bakiye { get; set; }
    public string tur_adi { get; set; }
    public string banka_kodu { get; set; }
    public string banka_adi { get; set; }
    public string hesap_kodu { get; set; }
    public string hesap_adi { get; set; }
    public string bloke { get; set; }
    public string islem_hesap_kodu { get; set; }
    public string islem_hesap_adi { get; set; }
}
