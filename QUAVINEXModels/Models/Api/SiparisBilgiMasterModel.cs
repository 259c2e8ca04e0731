namespace QUAVINEXModels.Models.Api;

public class SiparisBilgiMasterModel
{
}
