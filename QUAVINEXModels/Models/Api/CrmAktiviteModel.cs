/*
 * One record in which durum is text and durum_id a non-nullable int, and nothing keeps the two in
 * step; tip and tur_id are likewise independent.
 */
namespace QUAVINEXModels.Models.Api;

public class CrmAktiviteModel
{
    /// <summary>
    /// baslangic_tarihi and bitis_tarihi are both nullable, and no order between them is enforced.
    /// </summary>
    public DateTime? baslangic_tarihi { get; set; }
    public string baslik { get; set; }
    public DateTime? bitis_tarihi { get; set; }
    public int id { get; set; }
    public int? cari_id { get; set; }
    public string durum { get; set; }
    public int durum_id { get; set; }
    public string notlar { get; set; }
    public string oncelik { get; set; }
    public string sonuc_aciklamasi { get; set; }
    public int? sorumlu_personel_id { get; set; }
    public string tip { get; set; }
    public int tur_id { get; set; }
}
