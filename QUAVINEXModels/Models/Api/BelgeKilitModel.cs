namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Document lock record. The a_* fields sit beside unprefixed ones: a_id and a_tur are int, whereas
/// id and tur are long, and tur_evrak_id is a string. The date and time a_tarih and a_saat are kept
/// as strings.
/// </summary>
public class BelgeKilitModel
{
    public string a_form { get; set; }
    public int a_id { get; set; }
    public int a_sira { get; set; }
    public string a_tag { get; set; }
    public int a_tur { get; set; }
    public string a_saat { get; set; }
    public string a_tarih { get; set; }
    public string a_user { get; set; }
    public string frm_acan_kod { get; set; }
    public string frm_adi { get; set; }
    public long id { get; set; }
    public string kul_adi { get; set; }
    public string kul_kod { get; set; }
    public long tur { get; set; }
    public string tur_evrak_id { get; set; }
}
