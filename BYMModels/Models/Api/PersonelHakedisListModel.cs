/*
 * One row of a personnel list: a nullable date, three text fields and four double amounts named
 * hakedisler, kesintiler, odemeler and bakiye.
 */
namespace BYMModels.Models.Api;

public class PersonelHakedisListModel
{
    public DateTime? tarih { get; set; }
    public string odeme_turu { get; set; }
    public string aciklama { get; set; }
    public double hakedisler { get; set; }
    public double kesintiler { get; set; }
    public double odemeler { get; set; }
    public double bakiye { get; set; }
    public string borc_alacak { get; set; }
}
