namespace QUAVINEXModels.Models.Api;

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
}
