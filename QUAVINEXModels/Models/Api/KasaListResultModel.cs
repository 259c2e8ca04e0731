/*
 * List row with id, kod, adi, a nullable bakiye with its bakiye_tur text, and sube as a name
 * string.
 */
namespace QUAVINEXModels.Models.Api;

public class KasaListResultModel
{
    public string adi { get; set; }
    public double? bakiye { get; set; }
    public string bakiye_tur { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public string sube { get; set; }
}
