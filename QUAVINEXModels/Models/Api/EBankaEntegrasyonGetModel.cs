namespace QUAVINEXModels.Models.Api;

public class EBankaEntegrasyonGetModel
{
}
