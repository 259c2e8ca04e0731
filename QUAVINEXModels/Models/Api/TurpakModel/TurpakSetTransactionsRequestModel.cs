namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakSetTransactionsRequestModel
{
    public string ID { get; set; }
    public string UserDetailID { get; set; }
}
