namespace QUAVINEXModels.Models.Api;

public class KayitSayisiModel
{
    public string belge_turu { get; set; }
    public decimal kayit_sayisi { get; set; }
    public decimal kumulatif_toplam { get; set; }
    public decimal kumulatif_toplam2 { get; set; }
}
