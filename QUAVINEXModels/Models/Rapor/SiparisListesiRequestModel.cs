/*
 * Filter input: a date range, start and end code strings for customer and stock that are null
 * unless set, depot and branch id lists initialized empty, and the rapor_tur and siparis_durum
 * ints.
 */
namespace QUAVINEXModels.Models.Rapor;

public class SiparisListesiRequestModel
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public string cari_baslangic_kod { get; set; }
    public string cari_bitis_kod { get; set; }
    public List<int> depo_listesi { get; set; } = new();
    public List<int> islem_subesi { get; set; } = new();
    public int rapor_tur { get; set; }
    public int siparis_durum { get; set; }
    public string stok_baslangic_kod { get; set; }
    public string stok_bitis_kod { get; set; }
}
