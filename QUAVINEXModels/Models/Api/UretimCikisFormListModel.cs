/*
 * Describes one row of a form list, and every member is nullable so a row can leave any column
 * empty. degistirilme_tarihi is a DateTime? while degistirilme_saati is a string, so the two are
 * read and compared differently.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimCikisFormListModel
{
    public int? id { get; set; }
    public int? tur { get; set; }
    public string? form_adi { get; set; }
    public int? form_id { get; set; }
    public string? siparis_belge_no { get; set; }
    public int? siparis_id { get; set; }
    public int? siparis_tur { get; set; }
    public string? uretim_adi { get; set; }
    public int? uretim_id { get; set; }
    public DateTime? tarih { get; set; }
    public string? degistiren_kullanici { get; set; }
    public int? degistiren_kullanici_id { get; set; }
    public DateTime? degistirilme_tarihi { get; set; }
    public string? degistirilme_saati { get; set; }
}
