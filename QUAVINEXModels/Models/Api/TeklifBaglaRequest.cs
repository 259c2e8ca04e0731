namespace QUAVINEXModels.Models.Api;

public class TeklifBaglaRequest
{
}
