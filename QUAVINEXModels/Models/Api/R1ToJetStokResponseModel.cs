/*
 * Reports an outcome as a bool flag plus a text message.
 */
namespace QUAVINEXModels.Models.Api;

public class R1ToJetStokResponseModel
{
    public bool durum { get; set; }
    public string message { get; set; }
}
