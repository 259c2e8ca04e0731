namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Has the same durum and message pair as R1ToJetStokResponseModel and adds an optional sid.
/// </summary>
public class R1ToPobolResponseModel
{
    public bool durum { get; set; }
    public string message { get; set; }
    public int? sid { get; set; }
}
