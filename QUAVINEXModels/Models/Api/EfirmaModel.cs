namespace QUAVINEXModels.Models.Api;

public class EfirmaModel
{
}
