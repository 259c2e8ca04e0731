/*
 * A row of text fields that relate a card to a bordro record. bordro_id and kayit_tarihi are
 * strings, and only kayit_kullanici is a nullable int.
 */
namespace QUAVINEXModels.Models.Api;

public class CekSenetKartDetayModel
{
    public string aciklama { get; set; }
    public string banka_adi { get; set; }
    public string banka_kodu { get; set; }
    public string bordro_aciklamasi { get; set; }
    public string bordro_adi { get; set; }
    public string bordro_id { get; set; }
    public string bordro_numarasi { get; set; }
    public string cari_adi { get; set; }
    public string cari_kodu { get; set; }
    public string durumu { get; set; }
    public string islemi { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_tarihi { get; set; }
}
