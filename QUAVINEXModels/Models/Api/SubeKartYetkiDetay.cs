namespace QUAVINEXModels.Models.Api;

public class SubeKartYetkiDetay
{
}
