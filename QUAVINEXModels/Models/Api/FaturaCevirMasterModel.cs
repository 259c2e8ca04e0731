namespace QUAVINEXModels.Models.Api;

public class FaturaCevirMasterModel
{
    public string detay { get; set; }
    public string id { get; set; }
}
