/*
 * Keeps the value as text in deger, and _deger gives an int view of it.
 */
namespace QUAVINEXModels.Models.Api;

public class EBelgeParametreModel
{
    public string parametre_adi { get; set; }
    public string parametre_id { get; set; }
    public string deger { get; set; }
    public int? _deger
    {
        // "42" yields 42; "abc" or null yields null.
        get => int.TryParse(deger, out var d) ? d : null;
        set => deger = value?.ToString();
    }
}
