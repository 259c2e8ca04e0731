/*
 * One record held in two parallel shapes: snake_case fields and PascalCase fields, such as
 * asama_id and AsamaId, baslik and Baslik, sira and Sira, musteri_adi and MusteriAdi. Each pair is
 * two separate auto-properties, so writing one never updates its twin, and their types can differ.
 */
namespace QUAVINEXModels.Models.Api;

public class CrmFirsatModel
{
    public string aciklama { get; set; }
    public int asama_id { get; set; }
    public int AsamaId { get; set; }
    public string AvatarRenk { get; set; }
    public string baslik { get; set; }
    public string Baslik { get; set; }
    /// <summary>
    /// BeklenenKapanis is a non-nullable DateTime and reads DateTime.MinValue when unset, unlike
    /// the nullable tahmini_kapanis_tarihi and kapanis_tarihi.
    /// </summary>
    public DateTime BeklenenKapanis { get; set; }
    public int? cari_id { get; set; }
    public string eposta { get; set; }
    public int id { get; set; }
    public string IletisimEmail { get; set; }
    public string IletisimTelefon { get; set; }
    public DateTime? kapanis_tarihi { get; set; }
    public string kaybetme_nedeni { get; set; }
    public DateTime? kayit_tarihi { get; set; }
    public string Kaynak { get; set; }
    public int? kaynak_id { get; set; }
    public string kazanma_nedeni { get; set; }
    public string kod { get; set; }
    public string musteri_adi { get; set; }
    public string MusteriAdi { get; set; }
    /// <summary>
    /// oncelik is an int? while Oncelik is an int, so a missing value is null in one and 0 in the
    /// other.
    /// </summary>
    public int? oncelik { get; set; }
    public int Oncelik { get; set; }
    public string para_birimi { get; set; }
    public int? para_birimi_id { get; set; }
    /// <summary>
    /// renk is an int? here, while AvatarRenk is a string.
    /// </summary>
    public int? renk { get; set; }
    public int? silindi { get; set; }
    public int sira { get; set; }
    public int Sira { get; set; }
    public string sonuc_aciklamasi { get; set; }
    public int? sonuc_tur { get; set; }
    public string sorumlu_personel { get; set; }
    public int? sorumlu_personel_id { get; set; }
    public string SorumluKisaltma { get; set; }
    public string SorumluPersonel { get; set; }
    public double? tahmini_deger { get; set; }
    public DateTime? tahmini_kapanis_tarihi { get; set; }
    public string telefon { get; set; }
    /// <summary>
    /// Tutar is a non-nullable double, while tahmini_deger is nullable, and neither is computed
    /// from the other.
    /// </summary>
    public double Tutar { get; set; }
}
