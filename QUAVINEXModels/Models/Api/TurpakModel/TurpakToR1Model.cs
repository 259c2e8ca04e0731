/*
 * Wraps a list of TurpakAccountingGetTransactionsResponseModel records in order_list, which is
 * null until a caller sets it.
 */
namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakToR1Model
{
    public List<TurpakAccountingGetTransactionsResponseModel> order_list { get; set; }
}
