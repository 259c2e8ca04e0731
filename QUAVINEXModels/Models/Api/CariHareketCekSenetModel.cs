namespace QUAVINEXModels.Models.Api;

public class CariHareketCekSenetModel
{
    public CekSenetKartModel id { get; set; }
}
