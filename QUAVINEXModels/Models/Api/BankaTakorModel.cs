namespace QUAVINEXModels.Models.Api;

public class BankaTakorModel
{
    public int a_taksay { get; set; }
}
