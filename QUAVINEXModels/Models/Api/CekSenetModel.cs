namespace QUAVINEXModels.Models.Api;

public class CekSenetModel
{
    public string CekList { get; set; }
    public string SenetList { get; set; }
}
