namespace QUAVINEXModels.Models.Api;

public class TimelineUpdateModel
{
}
