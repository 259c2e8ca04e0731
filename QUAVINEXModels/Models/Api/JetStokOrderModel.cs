/*
 * Order shape that is string-typed throughout: header strings, a list of Line items, and nested
 * BillingData and ShippingData blocks. Only a_fisid and id are numeric, and both are nullable;
 * prices, discounts, quantities and tax rates inside Line are strings that must be parsed by
 * whatever totals them. The nested classes only declare types; the data sits in the billing_data
 * and shipping_data properties.
 */
namespace QUAVINEXModels.Models.Api;

public class JetStokOrderModel
{
    /// <summary>
    /// a_fisid and id are int?, so an order without them stays null rather than 0.
    /// </summary>
    public int? a_fisid { get; set; }
    public int? id { get; set; }
    public string cargo_tracking_link { get; set; }
    public string customer_email { get; set; }
    public string customer_first_name { get; set; }
    public string customer_last_name { get; set; }
    public string invoice { get; set; }
    /// <summary>
    /// lines has no initializer and is null until assigned.
    /// </summary>
    public List<Line> lines { get; set; }
    public string market_place { get; set; }
    public string order_date { get; set; }
    public string order_number { get; set; }
    public string status { get; set; }

    public class Line
    {
        public string id { get; set; }
        public string name { get; set; }
        public string sku { get; set; }
        public string price { get; set; }
        public string discount { get; set; }
        public string quantity { get; set; }
        public string tax_rate { get; set; }
        public string image { get; set; }
    }

    public class BillingData
    {
        public string billing_customer_tc_id { get; set; }
        public string billing_customer_tax_id { get; set; }
        public string billing_customer_tax_office { get; set; }
        public string billing_customer_first_name { get; set; }
        public string billing_customer_last_name { get; set; }
        public string billing_customer_phone { get; set; }
        public string billing_customer_city { get; set; }
        public string billing_customer_district { get; set; }
        public string billing_customer_adress { get; set; }
    }

    /// <summary>
    /// ShippingData has a single full-name field where BillingData splits first and last names, and
    /// it adds a neighborhood field.
    /// </summary>
    public class ShippingData
    {
        public string shipping_customer_tc_id { get; set; }
        public string shipping_customer_tax_id { get; set; }
        public string shipping_customer_tax_office { get; set; }
        public string shipping_customer_full_name { get; set; }
        public string shipping_customer_phone { get; set; }
        public string shipping_customer_city { get; set; }
        public string shipping_customer_district { get; set; }
        public string shipping_customer_neighborhood { get; set; }
        public string shipping_customer_address { get; set; }
    }
    public BillingData billing_data { get; set; }
    public ShippingData shipping_data { get; set; }
}
