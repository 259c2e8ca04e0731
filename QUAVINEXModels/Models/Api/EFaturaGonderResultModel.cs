namespace QUAVINEXModels.Models.Api;

public class EFaturaGonderResultModel
{
}
