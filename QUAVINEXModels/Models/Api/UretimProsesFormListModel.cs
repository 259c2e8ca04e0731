/*
 * Describes one row of a proses form list, naming the form and the uretim by id and name, with a
 * nullable sonuc and kayit_ and degistir_ user, date and time columns. Dates are DateTime? while
 * times are strings, and every id is nullable.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimProsesFormListModel
{
    public int? id { get; set; }
    public string form_adi { get; set; }
    public int? form_id { get; set; }
    public string uretim_adi { get; set; }
    public int? uretim_id { get; set; }
    public int? sonuc { get; set; }
    public DateTime? tarih { get; set; }
    public string degistiren_kullanici { get; set; }
    public int? degistiren_kullanici_id { get; set; }
    public DateTime? degistirilme_tarihi { get; set; }
    public string degistirilme_saati { get; set; }
    public string kayit_kullanici { get; set; }
    public int? kayit_kullanici_id { get; set; }
    public DateTime? kayit_tarihi { get; set; }
    public string kayit_saati { get; set; }
}
