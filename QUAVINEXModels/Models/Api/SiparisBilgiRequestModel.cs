namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Identifies one order by a long id and a long type.
/// </summary>
public class SiparisBilgiRequestModel
{
    public long siparis_id { get; set; }
    public long siparis_tur { get; set; }
}
