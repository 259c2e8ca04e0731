namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiRequestModel
{
}
