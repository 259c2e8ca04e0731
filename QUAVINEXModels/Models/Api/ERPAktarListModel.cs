namespace QUAVINEXModels.Models.Api;

public class ERPAktarListModel
{
}
