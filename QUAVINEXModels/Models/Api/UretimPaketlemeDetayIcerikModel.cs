namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeDetayIcerikModel
{
    public string sira { get; set; }
}
