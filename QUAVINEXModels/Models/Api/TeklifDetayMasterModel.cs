namespace QUAVINEXModels.Models.Api;

public class TeklifDetayMasterModel
{
    public string d_birim { get; set; }
}
