namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralMasterModel
{
}
