/*
 * Code plus two nullable decimals, decimal rather than double, for both buying values.
 */
namespace QUAVINEXModels.Models.Api;

public class DashboardCurrencyModel
{
    public string Code { get; set; }
    public decimal? ForexBuying { get; set; }
    public decimal? ForexYesterdayBuying { get; set; }
}
