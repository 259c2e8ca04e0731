/*
 * Wraps a list of DashboardCurrencyModel entries that starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class DashboardCardInfoModel
{
    public List<DashboardCurrencyModel> DovizList { get; set; }
}
