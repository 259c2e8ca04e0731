/*
 * Describes one row of a verilen teklifler list, with cari_, tutar, doviz_, durum, fatura_,
 * vergi_, proje_, personel and kayit_ and degistir_ columns. Only id, tur and onay are
 * non-nullable, so they read 0, 0 and false when missing. tarih is the only date-typed member, and
 * the kayit and degistirilme dates and times are strings.
 */
namespace QUAVINEXModels.Models.Api;

public class VerilenTekliflerListResultModel
{
    public string cari_adi { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public bool onay { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    /// <summary>
    /// tutar_toplam and doviz_tutar are separate nullable doubles, and nothing here derives one
    /// from the other through doviz_kur.
    /// </summary>
    public double? tutar_toplam { get; set; }
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public string cari_kod { get; set; }
    public string degistiren_kullanici_adi { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public string doviz_adi { get; set; }
    public int? doviz_id { get; set; }
    public double? doviz_kur { get; set; }
    public double? doviz_tutar { get; set; }
    /// <summary>
    /// durum is a string here, unlike the int? durum of UretimEmriRotaListResultModel.
    /// </summary>
    public string durum { get; set; }
    public string durum_adi { get; set; }
    public string fatura_adres1 { get; set; }
    public string fatura_adres2 { get; set; }
    public string fatura_cari { get; set; }
    public string fatura_vergid { get; set; }
    public string fatura_vergino { get; set; }
    public string kayit_kullanici_adi { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public string personel_adi { get; set; }
    public string proje_adi { get; set; }
    public string proje_kod { get; set; }
    public string tevkifat_turu { get; set; }
    public string tur_adi { get; set; }
    public string vergi_dairesi { get; set; }
    public string vergi_no { get; set; }
}
