namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds report rows as a list of plain object, so every consumer must inspect the runtime type of
/// each element.
/// </summary>
public class SiparisListesiModel
{
    public List<object> rapor { get; set; }
}
