/*
 * Request body that carries only the nullable id of the product to delete.
 */
namespace BYMModels.Models.Api;

public class ProductDeleteRequestModel
{
    public long? id { get; set; }
}
