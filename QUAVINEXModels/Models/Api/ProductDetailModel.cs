/*
 * Carries a single long id.
 */
namespace QUAVINEXModels.Models.Api;

public class ProductDetailModel
{
    public long id { get; set; }
}
