namespace QUAVINEXModels.Models.Api;

public class CekSenetKartListModel
{
}
