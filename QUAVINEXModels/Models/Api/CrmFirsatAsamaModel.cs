namespace QUAVINEXModels.Models.Api;

public class CrmFirsatAsamaModel
{
}
