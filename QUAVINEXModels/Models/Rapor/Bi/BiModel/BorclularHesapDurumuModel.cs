namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class BorclularHesapDurumuModel
{
    public string Alacak { get; set; }
    public string Bakiye { get; set; }
    public string Borc { get; set; }
    public string Borclu { get; set; }
}
