namespace QUAVINEXModels.Models.Api;

public class TalepListModel
{
}
