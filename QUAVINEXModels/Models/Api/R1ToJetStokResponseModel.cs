namespace QUAVINEXModels.Models.Api;

public class R1ToJetStokResponseModel
{
}
