/*
 * Totals record where GenelToplam and KDVToplam are double and the other three totals are int.
 */
namespace BYMModels.Models.Api;

public class TeklifToplamModel
{
    public double GenelToplam { get; set; }
    public int KDVLiToplam { get; set; }
    public double KDVToplam { get; set; }
    public int KDVsizToplam { get; set; }
    public int TevkifatToplam { get; set; }
}
