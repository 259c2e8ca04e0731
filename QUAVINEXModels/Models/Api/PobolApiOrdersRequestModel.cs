/*
 * Carries one paged order query: a date filter, a page index, a page size and a parentid value.
 */
namespace QUAVINEXModels.Models.Api;

public class PobolApiOrdersRequestModel
{
    /// <summary>
    /// orderdate is plain text rather than a DateTime, so the caller decides its format and nothing
    /// here checks it.
    /// </summary>
    public string orderdate { get; set; }
    public int page { get; set; }
    public int parentid { get; set; }
    public int perpage { get; set; }
}
