namespace QUAVINEXModels.Models.Api;

public class EfaturaGonderRequestModel
{
}
