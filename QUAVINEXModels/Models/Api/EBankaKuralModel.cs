namespace QUAVINEXModels.Models.Api;

public class EBankaKuralModel
{
}
