namespace QUAVINEXModels.Models.Api;

public class SatisIrsaliyesiDetayModel
{
    public double a_brmnetfiy { get; set; }
    public double a_gsisko { get; set; }
    public double a_gsiskt { get; set; }
    public string a_id { get; set; }
    public double a_indirim { get; set; }
    public double a_kdvtevora { get; set; }
    public double a_kdvtevtut { get; set; }
    public double a_navtut { get; set; }
    public string a_otvturu { get; set; }
    public double a_sgtut { get; set; }
    public double a_stpj { get; set; }
    public double a_stpjtut { get; set; }
    public int a_tur { get; set; }
    public double dovtutharic_top { get; set; }
    public double netbrmfiyat { get; set; }
    public double otvt { get; set; }
    public double otvy { get; set; }
    public double sataratop { get; set; }
    public double sbrmcarp { get; set; }
    public double sbrmfiy { get; set; }
    public double sbrmmik { get; set; }
    public double sdovkur { get; set; }
    public double sdovtut { get; set; }
    public double sdovtutharic { get; set; }
    public double sfiyat { get; set; }
    public int? sid { get; set; }
    public int sira { get; set; }
    public int sirano { get; set; }
    public double sisko { get; set; }
    public double sisko1 { get; set; }
    public double sisko2 { get; set; }
    public double sisko3 { get; set; }
    public double sisko4 { get; set; }
    public double sisko5 { get; set; }
    public double skdvo { get; set; }
    public double smik { get; set; }
    public double stutar { get; set; }
    public double tut_isk { get; set; }
    public double tut_kdv { get; set; }
    public double tut_top { get; set; }
}
