namespace QUAVINEXModels.Models.Api;

public class CariVirmanMasterModel
{
}
