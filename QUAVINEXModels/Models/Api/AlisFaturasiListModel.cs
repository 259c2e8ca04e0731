namespace QUAVINEXModels.Models.Api;

public class AlisFaturasiListModel
{
}
