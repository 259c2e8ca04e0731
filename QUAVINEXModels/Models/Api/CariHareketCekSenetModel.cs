namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds only an int id that defaults to 0.
/// </summary>
public class CariHareketCekSenetModel
{
    public int id { get; set; }
}
