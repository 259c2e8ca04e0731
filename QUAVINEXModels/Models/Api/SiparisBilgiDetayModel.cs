namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds only an int a_sira.
/// </summary>
public class SiparisBilgiDetayModel
{
    public int a_sira { get; set; }
}
