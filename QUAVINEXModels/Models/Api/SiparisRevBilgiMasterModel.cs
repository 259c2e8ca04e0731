namespace QUAVINEXModels.Models.Api;

public class SiparisRevBilgiMasterModel
{
}
