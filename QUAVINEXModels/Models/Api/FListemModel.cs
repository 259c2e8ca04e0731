/*
 * A row whose baslangic_tarih and bitis_tarih are non-nullable DateTimes that read
 * DateTime.MinValue when unset, and no order between them is checked.
 */
namespace QUAVINEXModels.Models.Api;

public class FListemModel
{
    public string adi { get; set; }
    public string ak { get; set; }
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public string cari_adi { get; set; }
    public string cari_kodu { get; set; }
    public bool durum { get; set; }
    public string hareket_grup { get; set; }
    public int? id { get; set; }
    /// <summary>
    /// kdv_dahil is a string, while durum is a bool that defaults to false.
    /// </summary>
    public string kdv_dahil { get; set; }
    public string kod { get; set; }
    public string not { get; set; }
}
