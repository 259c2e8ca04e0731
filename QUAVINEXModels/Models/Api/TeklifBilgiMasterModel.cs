namespace QUAVINEXModels.Models.Api;

public class TeklifBilgiMasterModel
{
}
