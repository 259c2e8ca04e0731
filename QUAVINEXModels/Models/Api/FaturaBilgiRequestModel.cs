/*
 * fatura_id and fatura_tur are both longs that read 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiRequestModel
{
    public long fatura_id { get; set; }
    public long fatura_tur { get; set; }
}
