/*
 * Has the same shape as AlacaklilarHesapDurumRaporuModel, except that its code column is
 * BorcluKodu rather than BorcKodu.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class BorclularHesapDurumuModel
{
    public double Alacak { get; set; }
    public double Bakiye { get; set; }
    public double Borc { get; set; }
    public string Borclu { get; set; }
    public string BorcluKodu { get; set; }
    public string Personel { get; set; }
    public string Sube { get; set; }
}
