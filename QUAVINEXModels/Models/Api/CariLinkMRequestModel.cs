namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Link request: CariId is required, while FatId and TurId may be null.
/// </summary>
public class CariLinkMRequestModel
{
    public int CariId { get; set; }
    public int? FatId { get; set; }
    public int? TurId { get; set; }
}
