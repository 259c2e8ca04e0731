namespace QUAVINEXModels.Models.Api;

public class SiparisBaglaList
{
    public int id { get; set; }
    public int sira { get; set; }
    public int tur { get; set; }
}
