/*
 * Request with two long fields, teklif_id and teklif_tur.
 */
namespace BYMModels.Models.Api;

public class TeklifBilgiRequestModel
{
    public long teklif_id { get; set; }
    public long teklif_tur { get; set; }
}
