/*
 * Four string fields with no typed or default values.
 */
namespace QUAVINEXModels.Models.Api;

public class EbelgeFlagRequest
{
    public string documentType { get; set; }
    public string documentUuid { get; set; }
    public string flagType { get; set; }
    public string flagValue { get; set; }
}
