namespace QUAVINEXModels.Models.Api;

public class VerilenTekliflerListResultModel
{
    public string cari_adi { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public bool onay { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public double? tutar_toplam { get; set; }
}
