namespace QUAVINEXModels.Models.Api;

public class SiparisModel
{
    public string numarator_id { get; set; }
    public string onaylı { get; set; }
    public SiparisMasterModel siparisBaslik { get; set; }
    public string siparisDetay { get; set; }
    public List<SiparisDetaySatirModel> siparisSatir { get; set; }
}
