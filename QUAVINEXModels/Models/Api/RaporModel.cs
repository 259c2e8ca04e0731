namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one report entry with a name, file fields, a default flag and two ids.
/// </summary>
public class RaporModel
{
    public string adi { get; set; }
    public bool default_rapor { get; set; }
    public string dosya { get; set; }
    public string dosya_ad { get; set; }
    /// <summary>
    /// id is a non-nullable long, while rapor_id is a nullable long that can be absent.
    /// </summary>
    public long id { get; set; }
    public long? rapor_id { get; set; }
}
