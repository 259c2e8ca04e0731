namespace QUAVINEXModels.Models.Api;

public class ApiOrderDatum
{
    public List<PobolModel.ApiOrderItem> items { get; set; }
}
