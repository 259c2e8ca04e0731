namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one row of a route listing: route, station and operation ids with their descriptions,
/// an order number and a time value.
/// </summary>
public class RotaYonetimiResultModel
{
    /// <summary>
    /// rota_id is a non-nullable int here, while RotaYonetimiModel keeps rota_id as a string.
    /// </summary>
    public int rota_id { get; set; }
    public string istasyon_aciklama { get; set; }
    public int? istasyon_id { get; set; }
    public string operasyon_aciklama { get; set; }
    public int? operasyon_id { get; set; }
    public string rota_aciklama { get; set; }
    public int? sira_no { get; set; }
    /// <summary>
    /// sure is a nullable DateTime, not a TimeSpan, so a duration stored here carries a date part
    /// as well.
    /// </summary>
    public DateTime? sure { get; set; }
}
