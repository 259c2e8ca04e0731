namespace QUAVINEXModels.Models.Api;

public class KasaListResultModel
{
}
