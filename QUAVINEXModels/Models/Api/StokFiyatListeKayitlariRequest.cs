/*
 * A filter with a non-nullable date range, an optional aktif_pasif and a list of islem_subesi ids.
 */
namespace QUAVINEXModels.Models.Api;

public class StokFiyatListeKayitlariRequest
{
    public int? aktif_pasif { get; set; }
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public List<int> islem_subesi { get; set; }
}
