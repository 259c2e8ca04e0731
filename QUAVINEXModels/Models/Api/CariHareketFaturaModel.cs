namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds a_id and a_tur as non-nullable ints that default to 0.
/// </summary>
public class CariHareketFaturaModel
{
    public int a_id { get; set; }
    public int a_tur { get; set; }
}
