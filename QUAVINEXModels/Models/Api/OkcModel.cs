/*
 * Record of string fields, including a_apikey and the a_subeid, a_kasahid and a_bankahid
 * references; a_id is the only numeric member, and it is nullable.
 */
namespace QUAVINEXModels.Models.Api;

public class OkcModel
{
    public string a_adi { get; set; }
    public string a_apikey { get; set; }
    public string a_bankahid { get; set; }
    public int? a_id { get; set; }
    public string a_kasahid { get; set; }
    public string a_kod { get; set; }
    public string a_okctur { get; set; }
    public string a_subeid { get; set; }
}
