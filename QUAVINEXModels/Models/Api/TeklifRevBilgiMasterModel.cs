namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiMasterModel
{
}
