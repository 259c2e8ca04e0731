namespace QUAVINEXModels.Models.Api;

public class GetInvoiceLineRequest
{
    public string satirlar { get; set; }
}
