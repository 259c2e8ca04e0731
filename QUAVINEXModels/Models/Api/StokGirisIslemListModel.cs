namespace QUAVINEXModels.Models.Api;

public class StokGirisIslemListModel
{
}
