namespace QUAVINEXModels.Models.Api;

public class StokBirimListModel
{
}
