namespace QUAVINEXModels.Models.Api;

public class TeklifBaglaList
{
}
