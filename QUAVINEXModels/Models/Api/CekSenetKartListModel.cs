namespace QUAVINEXModels.Models.Api;

public class CekSenetKartListModel
{
    public CekSenetKartModel id { get; set; }
}
