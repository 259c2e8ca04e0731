/*
 * Row with nullable a_id and a_rolid integers and the a_kod, a_adi, a_akpas and a_sifre strings.
 */
namespace QUAVINEXModels.Models.Api;

public class KullaniciModel
{
    public string a_adi { get; set; }
    public string a_akpas { get; set; }
    public int? a_id { get; set; }
    public string a_kod { get; set; }
    public string a_sifre { get; set; }
    public int? a_rolid { get; set; }
}
