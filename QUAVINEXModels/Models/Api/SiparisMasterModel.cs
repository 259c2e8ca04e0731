namespace QUAVINEXModels.Models.Api;

public class SiparisMasterModel
{
}
