namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiMasterModel
{
    public string a_bno { get; set; }
    public double? a_dkur { get; set; }
    public double a_dtut { get; set; }
    public string a_giskonto { get; set; }
    public double a_isktop { get; set; }
    public double a_kdvtevtut { get; set; }
    public double a_kdvtop { get; set; }
    public string a_kod { get; set; }
    public string a_tarih { get; set; }
    public double a_tuttop { get; set; }
}
