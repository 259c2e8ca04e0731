/*
 * A result row of four text fields, each null until set.
 */
namespace BYMModels.Models.Api;

public class StokMasrafResultModel
{
    public string kod { get; set; }
    public string adi { get; set; }
    public string a_barkod { get; set; }
    public string a_grup1 { get; set; }
}
