namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class BorclularHesapDurumuModel
{
    public string Alacak { get; set; }
    public string Bakiye { get; set; }
    public string Borc { get; set; }
    public string Borclu { get; set; }

    public string BorcluKodu { get; set; }
    public string Personel { get; set; }
    public string Sube { get; set; }
}
