namespace QUAVINEXModels.Models.Api;

public class AlisIrsaliyesiDetayModel
{
    public string a_aadi { get; set; }
    public string a_acik { get; set; }
    public string a_ambar_adi { get; set; }
    public int? a_ambar_id { get; set; }
    public string a_grup1 { get; set; }
    public string a_grup2 { get; set; }
    public string a_grup3 { get; set; }
    public string a_grup4 { get; set; }
    public string a_grup5 { get; set; }
    public string a_grup6 { get; set; }
    public string a_gtip { get; set; }
    public int a_indirim { get; set; }
    public long a_kdvtevora { get; set; }
    public string a_reftip { get; set; }
    public int a_selo { get; set; }
    public int otvt { get; set; }
    public int otvy { get; set; }
    public string sabirim { get; set; }
    public string sack { get; set; }
    public string sadi { get; set; }
    public string sbrm { get; set; }
    public double sbrmcarp { get; set; }
    public double sbrmfiy { get; set; }
    public double sbrmmik { get; set; }
    public string sdovadi { get; set; }
    public double sdovkur { get; set; }
    public int sdovtur { get; set; }
    public string sfiyat { get; set; }
    public int? sid { get; set; }
    public double sisko { get; set; }
    public double sisko1 { get; set; }
    public double sisko2 { get; set; }
    public double sisko3 { get; set; }
    public double sisko4 { get; set; }
    public double sisko5 { get; set; }
    public double skdvo { get; set; }
    public string skod { get; set; }
    public double smik { get; set; }
    public string stutar { get; set; }
}
