namespace QUAVINEXModels.Models.Api;

public class SiparisBilgiDetayModel
{
}
