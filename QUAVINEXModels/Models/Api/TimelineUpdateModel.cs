namespace QUAVINEXModels.Models.Api;

public class TimelineUpdateModel
{
    public string a_bastarih { get; set; }
    public string a_bittarih { get; set; }
    public string a_durum { get; set; }
    public string id { get; set; }
    public string istasyon_id { get; set; }
    public string operasyon_id { get; set; }
    public string rota_id { get; set; }
    public string uretim_emri_id { get; set; }
}
