namespace QUAVINEXModels.Models.Api;

public class EBankaEntegrasyonGetModel
{
    public QUAVINEXModels.Enums.EBANKA? ebankaid { get; set; }
}
