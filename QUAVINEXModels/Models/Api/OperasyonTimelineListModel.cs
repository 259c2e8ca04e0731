/*
 * Timeline row with nullable baslama_tarihi and bitis_tarihi, string ids for the row, the
 * operasyon and the uretim_emri, an integer istasyon_id, nullable makine_id and renk_id, and a
 * whole OperasyonKuralModel in kural.
 */
namespace QUAVINEXModels.Models.Api;

public class OperasyonTimelineListModel
{
    public DateTime? baslama_tarihi { get; set; }
    public DateTime? bitis_tarihi { get; set; }
    public string durum { get; set; }
    public string id { get; set; }
    public int istasyon_id { get; set; }
    public OperasyonKuralModel kural { get; set; }
    public string kural_grup_id { get; set; }
    public int? makine_id { get; set; }
    public string operasyon_id { get; set; }
    public string rota { get; set; }
    /// <summary>
    /// sure and surec are strings, not numbers or TimeSpan values.
    /// </summary>
    public string sure { get; set; }
    public string uretim_emri_id { get; set; }
    public string istasyon_aciklama { get; set; }
    public string makine_aciklama { get; set; }
    public int? renk_id { get; set; }
    public string operasyon_aciklama { get; set; }
    public string uretim_emri_aciklama { get; set; }
    public string surec { get; set; }
}
