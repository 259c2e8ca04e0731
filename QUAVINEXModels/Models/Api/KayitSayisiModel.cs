/*
 * Count row: a belge_turu with kayit_sayisi, kumulatif_toplam and kumulatif_toplam2, all held as
 * doubles.
 */
namespace QUAVINEXModels.Models.Api;

public class KayitSayisiModel
{
    public string belge_turu { get; set; }
    public double kayit_sayisi { get; set; }
    public double kumulatif_toplam { get; set; }
    public double kumulatif_toplam2 { get; set; }
}
