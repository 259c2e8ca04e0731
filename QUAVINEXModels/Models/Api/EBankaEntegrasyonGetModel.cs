namespace QUAVINEXModels.Models.Api;

public class EBankaEntegrasyonGetModel
{
    public int? ebankaid { get; set; }
}
