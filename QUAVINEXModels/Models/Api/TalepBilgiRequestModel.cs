/*
 * Both talep_id and talep_tur are long, unlike the int ids elsewhere.
 */
namespace QUAVINEXModels.Models.Api;

public class TalepBilgiRequestModel
{
    public long talep_id { get; set; }
    public long talep_tur { get; set; }
}
