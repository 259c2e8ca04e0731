namespace QUAVINEXModels.Models.Api;

public class CariCekSenetListModel
{
}
