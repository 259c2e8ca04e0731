namespace QUAVINEXModels.Models.Api;

public class KayitSayisiModel
{
}
