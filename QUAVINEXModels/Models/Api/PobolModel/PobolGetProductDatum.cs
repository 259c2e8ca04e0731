namespace QUAVINEXModels.Models.Api.PobolModel;

public class PobolGetProductDatum
{
    public string id { get; set; }
}
