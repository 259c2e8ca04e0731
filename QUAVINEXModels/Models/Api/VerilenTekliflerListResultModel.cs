namespace QUAVINEXModels.Models.Api;

public class VerilenTekliflerListResultModel
{
}
