namespace QUAVINEXModels.Models.Api;

public class KasaIslemListModel
{
}
