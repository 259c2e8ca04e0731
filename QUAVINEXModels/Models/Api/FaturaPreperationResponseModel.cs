namespace QUAVINEXModels.Models.Api;

public class FaturaPreperationResponseModel
{
}
