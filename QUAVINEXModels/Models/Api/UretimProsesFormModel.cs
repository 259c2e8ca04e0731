/*
 * Holds one proses form filled for an uretim: an alan_list of UretimProsesFormAlanModel values,
 * ids, sonuc and kayit_ and degistir_ fields. alan_list starts empty, so fields can be added
 * without a null check. id is a string here although form_id and uretim_id are int?.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimProsesFormModel
{
    public List<UretimProsesFormAlanModel> alan_list { get; set; } = new();
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public int? form_id { get; set; }
    public string id { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
    public int? sonuc { get; set; }
    public int? uretim_id { get; set; }
}
