namespace QUAVINEXModels.Models.Api;

public class GetInvoiceLineRequest
{
}
