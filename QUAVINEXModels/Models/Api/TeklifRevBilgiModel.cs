namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiModel
{
}
