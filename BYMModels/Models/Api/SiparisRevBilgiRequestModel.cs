/*
 * Request carrying three int fields: rev_no, siparis_id and siparis_tur.
 */
namespace BYMModels.Models.Api;

public class SiparisRevBilgiRequestModel
{
    public int rev_no { get; set; }
    public int siparis_id { get; set; }
    public int siparis_tur { get; set; }
}
