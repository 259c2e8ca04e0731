/*
 * One entry of the SubeKartModel lists. id is a string here, not an int.
 */
namespace QUAVINEXModels.Models.Api;

public class SubeKartYetkiDetay
{
    public string adi { get; set; }
    public bool deger { get; set; }
    public string id { get; set; }
    public string kod { get; set; }
}
