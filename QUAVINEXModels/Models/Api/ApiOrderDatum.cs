/*
 * Order record that carries its lines in items, a list of PobolModel.ApiOrderItem, and the
 * transfer flag as a bool. Every other field is a string, including prices, dates, times, totals
 * and id, so any numeric or date parsing falls to the code that reads the record. The
 * api_orders_f* fields (fname, fphone, fcityname, ftownname and others) form a second contact and
 * address set alongside the unprefixed ones. items has no initializer, so it stays null until it
 * is assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class ApiOrderDatum
{
    public bool transfer { get; set; }
    public List<PobolModel.ApiOrderItem> items { get; set; }
    /// <summary>
    /// Address, city, country and town for the order come only as free text; none of them has a
    /// numeric id.
    /// </summary>
    public string api_orders_address { get; set; }
    public string api_orders_addressname { get; set; }
    public string api_orders_bankiban { get; set; }
    public string api_orders_cargo_name { get; set; }
    public string api_orders_cargo_price { get; set; }
    public string api_orders_cargo_tracking_no { get; set; }
    public string api_orders_cityname { get; set; }
    public string api_orders_countryname { get; set; }
    public string api_orders_date_updated { get; set; }
    public string api_orders_deliverydate { get; set; }
    public string api_orders_deliverytime { get; set; }
    public string api_orders_ext_code { get; set; }
    public string api_orders_faddressname { get; set; }
    public string api_orders_fcaption { get; set; }
    public string api_orders_fcityname { get; set; }
    public string api_orders_fcountryname { get; set; }
    public string api_orders_fgsm { get; set; }
    public string api_orders_finvoicechoice { get; set; }
    public string api_orders_finvoicetype { get; set; }
    public string api_orders_fname { get; set; }
    public string api_orders_fphone { get; set; }
    public string api_orders_ftaxno { get; set; }
    public string api_orders_ftaxoffice { get; set; }
    public string api_orders_ftcno { get; set; }
    public string api_orders_ftownname { get; set; }
    public string api_orders_gift_note { get; set; }
    public string api_orders_gsm { get; set; }
    public string api_orders_ip { get; set; }
    public string api_orders_kapida_odeme_price { get; set; }
    public string api_orders_memberemail { get; set; }
    public string api_orders_membergsm { get; set; }
    public string api_orders_memberid { get; set; }
    public string api_orders_membername { get; set; }
    public string api_orders_membertcno { get; set; }
    public string api_orders_name { get; set; }
    public string api_orders_note { get; set; }
    public string api_orders_ordercode { get; set; }
    public string api_orders_orderdate { get; set; }
    public string api_orders_paymenttext { get; set; }
    public string api_orders_paymenttype { get; set; }
    public string api_orders_phone { get; set; }
    public string api_orders_seller_id { get; set; }
    public string api_orders_status { get; set; }
    public string api_orders_tcno { get; set; }
    /// <summary>
    /// The total and the cargo and kapida_odeme prices are strings, so a numeric reading needs
    /// parsing that tolerates the format used.
    /// </summary>
    public string api_orders_totalprice { get; set; }
    public string api_orders_townname { get; set; }
    public string api_orders_type { get; set; }
    public string id { get; set; }
}
