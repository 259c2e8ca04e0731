namespace QUAVINEXModels.Models.Api;

public class BankaTakorModel
{
    public string a_taksay { get; set; }
}
