namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds a list of SiparisBilgiMasterModel entries, which is null until it is set.
/// </summary>
public class SiparisBilgiModel
{
    public List<SiparisBilgiMasterModel> siparisList { get; set; }
}
