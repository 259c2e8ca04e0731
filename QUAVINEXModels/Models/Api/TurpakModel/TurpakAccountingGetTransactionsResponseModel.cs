namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakAccountingGetTransactionsResponseModel
{
}
