namespace QUAVINEXModels.Models.Api;

public class SiparisBaglaList
{
    public string id { get; set; }
    public int sira { get; set; }
    public int tur { get; set; }
}
