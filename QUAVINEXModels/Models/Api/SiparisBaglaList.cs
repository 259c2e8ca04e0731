namespace QUAVINEXModels.Models.Api;

public class SiparisBaglaList
{
}
