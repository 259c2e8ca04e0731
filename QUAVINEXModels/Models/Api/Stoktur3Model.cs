/*
 * Carries a_gid, a_gid1 and a_gid2, one more than Stoktur2Model. All the gid ints default to zero
 * when absent.
 */
namespace QUAVINEXModels.Models.Api;

public class Stoktur3Model
{
    public string a_adi { get; set; }
    public int? a_akpas { get; set; }
    public int a_gid { get; set; }
    public int a_gid1 { get; set; }
    public int a_gid2 { get; set; }
    public int a_id { get; set; }
    public int? a_bloke { get; set; }
    public string a_kod { get; set; }
}
