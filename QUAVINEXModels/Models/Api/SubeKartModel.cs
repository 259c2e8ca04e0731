namespace QUAVINEXModels.Models.Api;

public class SubeKartModel
{
}
