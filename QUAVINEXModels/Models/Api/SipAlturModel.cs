namespace QUAVINEXModels.Models.Api;

public class SipAlturModel
{
}
