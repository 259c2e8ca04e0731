/*
 * Holds one form entry with ids, names, a nullable tarih, free-text aciklama and an int? sonuc;
 * every member is nullable, so none has a default other than null.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimCikisFormModel
{
    public int? id { get; set; }
    public int? tur { get; set; }
    public int? form_id { get; set; }
    public string? form_adi { get; set; }
    public int? uretim_id { get; set; }
    public string? uretim_adi { get; set; }
    public DateTime? tarih { get; set; }
    public string? aciklama { get; set; }
    public int? sonuc { get; set; }
}
