/*
 * Wraps one page of product entries in a data list of PobolGetProductDatum, which stays null
 * unless it is filled.
 */
namespace QUAVINEXModels.Models.Api.PobolModel;

public class PobolProductsResponseModel
{
    public List<PobolGetProductDatum> data { get; set; }
}
