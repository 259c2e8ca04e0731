namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds report rows as a list of plain object, so their shape is fixed by whatever fills it, not
/// by this type.
/// </summary>
public class SiparisListesiKapananDetayliModel
{
    public List<object> rapor { get; set; }
}
