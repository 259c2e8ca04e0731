/*
 * a_eserikon and a_id are non-nullable ints; the other five fields, including a_entegresifre, are
 * plain strings.
 */
namespace QUAVINEXModels.Models.Api;

public class EfirmaModel
{
    public int a_eserikon { get; set; }
    public int a_id { get; set; }
    public string a_entegresifre { get; set; }
    public string a_iposta { get; set; }
    public string a_posta { get; set; }
    public string a_efirad { get; set; }
    public string a_entegrekul { get; set; }
}
