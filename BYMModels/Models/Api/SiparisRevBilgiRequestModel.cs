namespace BYMModels.Models.Api;

public class SiparisRevBilgiRequestModel
{
    public string rev_no { get; set; }
    public string siparis_id { get; set; }
    public string siparis_tur { get; set; }
}
