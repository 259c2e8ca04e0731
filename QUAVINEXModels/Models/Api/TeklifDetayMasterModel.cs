/*
 * A line shape with s-prefixed fields. sira, sbrmcarp, skdvo and sdovtur are non-nullable, while
 * smik, sfiyat, stutar and the tut_ totals may be null.
 */
namespace QUAVINEXModels.Models.Api;

/// <summary>A saved quote line as the quote screen sends it (copied from its grid row).</summary>
public class TeklifDetayMasterModel
{
    public string d_birim { get; set; }
    public int? sid { get; set; }
    public string skod { get; set; }
    public string sadi { get; set; }
    public string sack { get; set; }
    public int sira { get; set; }
    public int? sirano { get; set; }
    /// <summary>
    /// smik and sbrmmik are two separate quantities next to sbrm and sbrmcarp. The class holds both
    /// and computes neither.
    /// </summary>
    public double? smik { get; set; }
    public double? sbrmmik { get; set; }
    public string sabirim { get; set; }
    public string sbrm { get; set; }
    public double sbrmcarp { get; set; }
    public double? sbrmfiy { get; set; }
    public double? sfiyat { get; set; }
    public double skdvo { get; set; }
    public double? sisko { get; set; }
    public int sdovtur { get; set; }
    public double? sdovkur { get; set; }
    public double? stutar { get; set; }
    public double? tut_isk { get; set; }
    public double? tut_kdv { get; set; }
    public double? tut_top { get; set; }
}
