/*
 * An update shape with non-nullable a_bastarih and a_bittarih DateTime values. id, operasyon_id,
 * rota_id and uretim_emri_id are strings, while istasyon_id is an int.
 */
namespace QUAVINEXModels.Models.Api;

public class TimelineUpdateModel
{
    public DateTime a_bastarih { get; set; }
    public DateTime a_bittarih { get; set; }
    public string a_durum { get; set; }
    public string id { get; set; }
    public int istasyon_id { get; set; }
    public string operasyon_id { get; set; }
    public string rota_id { get; set; }
    public string uretim_emri_id { get; set; }
}
