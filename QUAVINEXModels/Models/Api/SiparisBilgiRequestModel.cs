namespace QUAVINEXModels.Models.Api;

public class SiparisBilgiRequestModel
{
}
