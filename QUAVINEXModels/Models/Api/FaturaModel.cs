namespace QUAVINEXModels.Models.Api;

public class FaturaModel
{
}
