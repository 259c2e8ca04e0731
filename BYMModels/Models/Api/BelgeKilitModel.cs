namespace BYMModels.Models.Api;

/// <summary>
/// The same record as QUAVINEXModels' BelgeKilitModel.
/// </summary>
public class BelgeKilitModel : QUAVINEXModels.Models.Api.BelgeKilitModel
{
    public string frm_acan_kod { get; set; }
    public string frm_adi { get; set; }
    public long id { get; set; }
    public string kul_adi { get; set; }
    public string kul_kod { get; set; }
    public long tur { get; set; }
    public string tur_evrak_id { get; set; }
}
