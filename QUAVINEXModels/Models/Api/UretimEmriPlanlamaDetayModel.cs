/*
 * Describes one planned detail line held by UretimEmriPlanlamaModel and UretimEmriResultModel,
 * with a nested StokMamulResultModel and an operasyon_list. fire_orani and miktar are strings
 * while planlanan_miktar is a double, so comparing them needs parsing.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriPlanlamaDetayModel
{
    public int? doviz_id { get; set; }
    public string fire_orani { get; set; }
    public string miktar { get; set; }
    public string operasyon_adi { get; set; }
    public List<int> operasyon_list { get; set; }
    /// <summary>
    /// A non-nullable DateTime pair, so unset dates hold default(DateTime).
    /// </summary>
    public DateTime planlanan_baslama_tarih { get; set; }
    public DateTime planlanan_bitis_tarih { get; set; }
    public double planlanan_miktar { get; set; }
    public bool siparis_disi { get; set; }
    public StokMamulResultModel stok { get; set; }
    public string stok_adi { get; set; }
    public int? stok_id { get; set; }
}
