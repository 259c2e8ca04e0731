/*
 * A record of text fields tied to an optional cari_id. gsm, tel and dahili are plain strings with
 * no format check.
 */
namespace QUAVINEXModels.Models.Api;

public class CrmMuhatapModel
{
    public string ack { get; set; }
    public string adi { get; set; }
    public int? cari_id { get; set; }
    public string dahili { get; set; }
    public string eposta { get; set; }
    public string gorevi { get; set; }
    public string gsm { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public string soyadi { get; set; }
    public string tel { get; set; }
}
