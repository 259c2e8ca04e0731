/*
 * Carries two boolean switches, PaidOnly and SetTransferCompalated, for a Turpak transactions
 * query; both read false when the caller sets neither.
 */
namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakAccountingGetTransactionsRequestModel
{
    public bool PaidOnly { get; set; }
    public bool SetTransferCompalated { get; set; }
}
