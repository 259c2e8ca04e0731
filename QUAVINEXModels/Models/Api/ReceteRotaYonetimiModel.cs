namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one operation step of a recipe route, held in the recete_operasyon list of
/// ReceteModel.
/// </summary>
public class ReceteRotaYonetimiModel
{
    /// <summary>
    /// Every numeric field here is a nullable int, so a step can lack an ordering value.
    /// </summary>
    public string aciklama { get; set; }
    public int? istasyon_id { get; set; }
    public string operasyon_adi { get; set; }
    public int? operasyon_id { get; set; }
    public int? operasyon_sira { get; set; }
    public int? rota_id { get; set; }
}
