namespace QUAVINEXModels.Models.Api;

public class SiparisBagliBelgeList
{
}
