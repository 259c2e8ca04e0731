/*
 * Carries one page request for products: a page index, a page size and a parentid value, with no
 * date filter.
 */
namespace QUAVINEXModels.Models.Api.PobolModel;

public class PobolProductsRequestModel
{
    /// <summary>
    /// All three are non-nullable ints, so any value left unset is sent as 0.
    /// </summary>
    public int page { get; set; }
    public int parentid { get; set; }
    public int perpage { get; set; }
}
