/*
 * Request holding satirlar, a list of nested Satir rows, each with a SatirTutari double and a
 * vergiTutari double.
 */
namespace QUAVINEXModels.Models.Api;

public class GetInvoiceLineRequest
{
    public List<Satir> satirlar { get; set; }

    public class Satir
    {
        public double SatirTutari { get; set; }
        public double vergiTutari { get; set; }
    }
}
