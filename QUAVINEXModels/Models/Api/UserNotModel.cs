/*
 * Describes one note linked by belge_id and belge_tur, with optional baslangic and bitis times, a
 * tekrar string and a tum_gun int. id is the only non-nullable number, so a new note reads id 0.
 */
namespace QUAVINEXModels.Models.Api;

public class UserNotModel
{
    public int? belge_id { get; set; }
    public int? a_tur { get; set; }
    public string aciklama { get; set; }
    public DateTime? baslangic { get; set; }
    public string belge_tur { get; set; }
    public DateTime? bitis { get; set; }
    public int id { get; set; }
    public string not { get; set; }
    public string tekrar { get; set; }
    public int? tum_gun { get; set; }
    public string tur_aciklama { get; set; }
}
