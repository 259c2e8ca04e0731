/*
 * Banka item holding a_id and a_adi.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaModel
{
    public int a_id { get; set; }
    public string a_adi { get; set; }
}
