namespace QUAVINEXModels.Models.Api;

public class CekSenetBordroListModel
{
}
