/*
 * One product in a list response: a nullable id, and text fields for barcode, brand, category,
 * image and the marketplace texts. It also has decimal desi and purchase price values and an int
 * preparing day, with lowercase underscore names kept as they stand.
 */
namespace BYMModels.Models.Api;

public class ProductListResponseModel
{
    public long? id { get; set; }
    public string barcode { get; set; }
    public string brand_name { get; set; }
    public string category_name { get; set; }
    public decimal desi { get; set; }
    public string image_url { get; set; }
    public string marketplace_description { get; set; }
    public string marketplace_model_code { get; set; }
    public int marketplace_preparing_day { get; set; }
    public string marketplace_subtitle { get; set; }
    public string name { get; set; }
    public decimal purchase_price { get; set; }
    public string sku { get; set; }
    public string type { get; set; }
}
