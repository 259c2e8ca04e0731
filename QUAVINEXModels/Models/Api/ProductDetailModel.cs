namespace QUAVINEXModels.Models.Api;

public class ProductDetailModel
{
}
