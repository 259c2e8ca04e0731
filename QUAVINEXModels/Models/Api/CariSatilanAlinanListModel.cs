namespace QUAVINEXModels.Models.Api;

public class CariSatilanAlinanListModel
{
}
