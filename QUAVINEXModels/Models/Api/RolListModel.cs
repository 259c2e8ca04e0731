namespace QUAVINEXModels.Models.Api;

public class RolListModel
{
}
