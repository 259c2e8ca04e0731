namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakAccountingGetTransactionsResponseModel
{
    public string ID { get; set; }
    public string UserID { get; set; }
}
