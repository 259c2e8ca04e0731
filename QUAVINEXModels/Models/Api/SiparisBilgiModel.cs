namespace QUAVINEXModels.Models.Api;

public class SiparisBilgiModel
{
}
