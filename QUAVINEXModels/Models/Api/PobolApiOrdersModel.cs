/*
 * Wraps a page of order records in a single data list; the list stays null unless it is assigned
 * or present in the payload.
 */
namespace QUAVINEXModels.Models.Api;

public class PobolApiOrdersModel
{
    public List<ApiOrderDatum> data { get; set; }
}
