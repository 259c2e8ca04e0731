/*
 * Describes one mamul line of a plan. Its durum is an UretimEmriDurumEnum, which reads Planlanacak
 * when unset because that member is 0.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriPlanlamaMamulModel
{
    /// <summary>
    /// birim_katsayisi and stok_adedi are ints, so they cannot hold fractional values.
    /// </summary>
    public int birim_katsayisi { get; set; }
    public UretimEmriDurumEnum durum { get; set; }
    public DateTime main_or_date { get; set; }
    public double main_or_miktar { get; set; }
    public string operasyon_adi { get; set; }
    public List<int> operasyon_list { get; set; }
    public int stok_adedi { get; set; }
    public DateTime baslama_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public string stok_adi { get; set; }
    public int? stok_id { get; set; }
}
