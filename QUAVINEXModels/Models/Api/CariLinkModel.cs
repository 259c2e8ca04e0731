namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Holds a single CariUrl string.
/// </summary>
public class CariLinkModel
{
    public string CariUrl { get; set; }
}
