/*
 * Order summary whose fields, id, createdAt and finalAmount included, are all strings, except for
 * the nullable bool erpAktarildi.
 */
namespace QUAVINEXModels.Models.Api;

public class IdeasoftOrderModel
{
    public bool? erpAktarildi { get; set; }
    public string createdAt { get; set; }
    public string customerFirstname { get; set; }
    public string customerSurname { get; set; }
    public string finalAmount { get; set; }
    public string id { get; set; }
    public string paymentTypeName { get; set; }
    public string status { get; set; }
    public string transactionId { get; set; }
}
