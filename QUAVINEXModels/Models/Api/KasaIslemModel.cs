namespace QUAVINEXModels.Models.Api;

public class KasaIslemModel
{
}
