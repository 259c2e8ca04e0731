/*
 * A request body with brand_id, category_id and a list of nested Variant entries. The variants
 * list starts null until assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class CreateProductRequestModel
{
    public string brand_id { get; set; }
    public string category_id { get; set; }
    public List<Variant> variants { get; set; }

    public class Variant
    {
        public string barcode { get; set; }
        /// <summary>
        /// Every Variant field, including desi, marketplace_max_sale_piece and
        /// marketplace_preparing_day, is a string, so a caller must format any numeric value as
        /// text.
        /// </summary>
        public string desi { get; set; }
        public string marketplace_description { get; set; }
        public string marketplace_max_sale_piece { get; set; }
        public string marketplace_model_code { get; set; }
        public string marketplace_preparing_day { get; set; }
        public string marketplace_title { get; set; }
        public string sku { get; set; }
    }
}
