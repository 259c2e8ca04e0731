namespace QUAVINEXModels.Models.Api;

public class FirmaRequestModel
{
}
