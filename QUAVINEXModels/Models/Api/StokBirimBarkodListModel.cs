namespace QUAVINEXModels.Models.Api;

public class StokBirimBarkodListModel
{
}
