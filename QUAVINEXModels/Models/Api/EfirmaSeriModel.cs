/*
 * a_aktif is a nullable byte and a_entegre a nullable int, while duzenlendi is a bool that
 * defaults to false.
 */
namespace QUAVINEXModels.Models.Api;

public class EfirmaSeriModel
{
    public int a_id { get; set; }
    public string a_seri { get; set; }
    public int a_tur { get; set; }
    public string a_yil { get; set; }
    public bool duzenlendi { get; set; }
    public byte? a_aktif { get; set; }
    public int? a_entegre { get; set; }
    public string a_numara { get; set; }
}
