/*
 * ebankaid is a nullable int while bankaid is a string, so the two keys are not interchangeable.
 */
namespace QUAVINEXModels.Models.Api;

public class EBankaEntegrasyonGetModel
{
    public int? ebankaid { get; set; }
    public string bankaid { get; set; }
    public string hesap_no { get; set; }
    public string kullanici { get; set; }
    public string sifre { get; set; }
}
