/*
 * One service record as read: its dates kept as text, three exit and three entry notes, its ids
 * and an optional order number.
 */
namespace QUAVINEXModels.Models.Api;

public class ServisIslemGetModel
{
    public string a_cikgot { get; set; }
    public string a_ciktar { get; set; }
    public string a_ciktur { get; set; }
    public string a_cnot1 { get; set; }
    public string a_cnot2 { get; set; }
    public string a_cnot3 { get; set; }
    public string a_girtar { get; set; }
    public string a_gnot1 { get; set; }
    public string a_gnot2 { get; set; }
    public string a_gnot3 { get; set; }
    public int a_id { get; set; }
    public int a_cid { get; set; }
    public string a_adi { get; set; }
    public int? a_sira { get; set; }
}
