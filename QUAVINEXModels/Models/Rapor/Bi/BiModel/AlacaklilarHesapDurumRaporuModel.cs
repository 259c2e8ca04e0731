/*
 * Describes one report row with double Alacak, Borc and Bakiye and string BorcKodu, Borclu,
 * Personel and Sube; nothing here computes Bakiye from the other two.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class AlacaklilarHesapDurumRaporuModel
{
    public double Alacak { get; set; }
    public double Bakiye { get; set; }
    public double Borc { get; set; }
    public string BorcKodu { get; set; }
    public string Borclu { get; set; }
    public string Personel { get; set; }
    public string Sube { get; set; }
}
