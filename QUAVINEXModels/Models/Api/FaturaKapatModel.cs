namespace QUAVINEXModels.Models.Api;

public class FaturaKapatModel
{
}
