namespace QUAVINEXModels.Models.Api;

public class TalepBilgiMasterModel
{
}
