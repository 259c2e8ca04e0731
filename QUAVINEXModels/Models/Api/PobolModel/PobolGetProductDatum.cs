/*
 * Describes one product entry as returned in the data list of PobolProductsResponseModel, with
 * every field, including id, kept as a string.
 */
namespace QUAVINEXModels.Models.Api.PobolModel;

public class PobolGetProductDatum
{
    /// <summary>
    /// id is a string, not a number, so compare it as text or parse it before using it as a numeric
    /// key.
    /// </summary>
    public string id { get; set; }
    public string api_products_barcode { get; set; }
    public string api_products_btn_campaign { get; set; }
    /// <summary>
    /// cargoprice, discount, kdv, lastprice, price and price_purchase are numeric-looking values
    /// stored as text, so callers must parse them before any calculation. A value that does not
    /// parse surfaces only then, not when the object is filled.
    /// </summary>
    public string api_products_cargoprice { get; set; }
    public string api_products_commercial_data { get; set; }
    /// <summary>
    /// date_created and date_updated are strings, so parsing and ordering them by time is left to
    /// the caller. Compared as plain text, they only sort correctly if every value uses the same
    /// fixed-width format.
    /// </summary>
    public string api_products_date_created { get; set; }
    public string api_products_date_updated { get; set; }
    public string api_products_discount { get; set; }
    public string api_products_discounttype { get; set; }
    public string api_products_dispatch_time { get; set; }
    public string api_products_guarantee { get; set; }
    public string api_products_kdv { get; set; }
    public string api_products_lastprice { get; set; }
    public string api_products_name { get; set; }
    public string api_products_picture { get; set; }
    public string api_products_picture2 { get; set; }
    public string api_products_price { get; set; }
    public string api_products_price_purchase { get; set; }
    public string api_products_status { get; set; }
    public string api_products_stockcode { get; set; }
    /// <summary>
    /// stockcount is text as well, so a stock total across products must parse each entry before
    /// summing.
    /// </summary>
    public string api_products_stockcount { get; set; }
    public string api_products_stockunit { get; set; }
    public string api_products_text { get; set; }
    public string api_products_weight { get; set; }
    /// <summary>
    /// These three fields lack the api_products_ prefix the others share; a name-based mapping has
    /// to match them exactly as written.
    /// </summary>
    public string brands_brandid { get; set; }
    public string category_tree { get; set; }
    public string suppliers_supplierid { get; set; }
}
