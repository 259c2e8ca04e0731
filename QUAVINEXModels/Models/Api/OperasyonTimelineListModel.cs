namespace QUAVINEXModels.Models.Api;

public class OperasyonTimelineListModel
{
}
