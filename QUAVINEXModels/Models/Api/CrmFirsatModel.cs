namespace QUAVINEXModels.Models.Api;

public class CrmFirsatModel
{
}
