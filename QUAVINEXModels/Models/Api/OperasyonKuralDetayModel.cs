namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralDetayModel
{
}
