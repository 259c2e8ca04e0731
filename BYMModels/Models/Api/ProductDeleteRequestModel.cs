namespace BYMModels.Models.Api;

public class ProductDeleteRequestModel
{
    public string id { get; set; }
}
