namespace QUAVINEXModels.Models.Api;

public class CreateProductRequestModel
{
    public string brand_id { get; set; }
    public string category_id { get; set; }
    public string variants { get; set; }
}
