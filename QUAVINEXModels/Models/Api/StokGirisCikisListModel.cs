namespace QUAVINEXModels.Models.Api;

public class StokGirisCikisListModel
{
}
