namespace QUAVINEXModels.Models.Api;

public class CariAdresModel
{
}
