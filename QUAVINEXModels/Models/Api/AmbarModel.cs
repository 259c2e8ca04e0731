using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Ambar record used through IBYMApiModel. id and cikis are non-nullable ints; oid is kept as a
/// string.
/// </summary>
public class AmbarModel : IBYMApiModel
{
    public string adi { get; set; }
    public int cikis { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public string oid { get; set; }
    public string tip { get; set; }
}
