/*
 * Non-nullable dates and ids take default values when omitted, and sube_list starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaCevirListRequestModel
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public int cari_id { get; set; }
    public int kaynak_tur { get; set; }
    public List<int> sube_list { get; set; }
}
