/*
 * Selects one rev_no of a teklif by teklif_id and teklif_tur, all ints.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiRequestModel
{
    public int rev_no { get; set; }
    public int teklif_id { get; set; }
    public int teklif_tur { get; set; }
}
