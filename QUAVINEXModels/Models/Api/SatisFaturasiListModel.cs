namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one sales-invoice list row, with PascalCase names unlike the snake_case used
/// elsewhere.
/// </summary>
public class SatisFaturasiListModel
{
    public string BelgeTurAdi { get; set; }
    public string CariAdi { get; set; }
    /// <summary>
    /// Kesin, Tarih and TutarToplam are non-nullable, so missing values read as false,
    /// DateTime.MinValue and 0.
    /// </summary>
    public bool Kesin { get; set; }
    public DateTime Tarih { get; set; }
    public double TutarToplam { get; set; }
}
