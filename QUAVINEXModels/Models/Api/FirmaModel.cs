/*
 * Compact record with a nullable id, three nullable integer e-document switches, kod, adi, and the
 * a_jetstokapikey and a_jetstokapipassword strings.
 */
namespace QUAVINEXModels.Models.Api;

public class FirmaModel
{
    public string a_jetstokapikey { get; set; }
    public string a_jetstokapipassword { get; set; }
    public int? earsiv { get; set; }
    public int? efatura { get; set; }
    public int? eirsaliye { get; set; }
    public int? id { get; set; }
    public string adi { get; set; }
    public string kod { get; set; }
}
