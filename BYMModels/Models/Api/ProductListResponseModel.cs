namespace BYMModels.Models.Api;

public class ProductListResponseModel
{
    public long? id { get; set; }
}
