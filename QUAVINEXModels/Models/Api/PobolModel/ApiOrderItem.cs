/*
 * Holds one order line exactly as text: quantities, prices, VAT, totals and ids are all strings.
 */
namespace QUAVINEXModels.Models.Api.PobolModel;

public class ApiOrderItem
{
    public string barcode { get; set; }
    /// <summary>
    /// count, the price fields and the total fields are strings, not numbers, so any arithmetic
    /// needs a parse first, and a value that does not parse fails only at that point. No field is
    /// checked for format, range or consistency with the others, so for example a sub_total that
    /// does not match count times a unit price is accepted as it stands.
    /// </summary>
    public string count { get; set; }
    public string id { get; set; }
    public string kdv { get; set; }
    public string kdv_price { get; set; }
    public string net_total { get; set; }
    public string orderdate { get; set; }
    public string orderid { get; set; }
    public string picture { get; set; }
    public string price { get; set; }
    public string price_without_any_discount { get; set; }
    public string productbarcode { get; set; }
    public string productid { get; set; }
    public string productname { get; set; }
    public string productstockcode { get; set; }
    public string sales_price { get; set; }
    public string sub_total { get; set; }
    public string transferprice { get; set; }
    public string unit_price { get; set; }
    public string unit_price_discount { get; set; }
    public string unit_price_with_discount { get; set; }
}
