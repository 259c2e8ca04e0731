namespace QUAVINEXModels.Models.Api;

public class CekSenetKartModel
{
}
