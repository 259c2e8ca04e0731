/*
 * Holds both a string aid and an int id. oran is a string, while pay is a nullable double.
 */
namespace QUAVINEXModels.Models.Api;

public class TevkifatModel
{
    public string aid { get; set; }
    public int id { get; set; }
    public double? pay { get; set; }
    public string aciklama { get; set; }
    public int Kod3 { get; set; }
    public int Kod4 { get; set; }
    public int Ters { get; set; }
    public string oran { get; set; }
}
