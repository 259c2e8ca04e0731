namespace QUAVINEXModels.Models.Api;

public class SiparisStokBazliListModel
{
}
