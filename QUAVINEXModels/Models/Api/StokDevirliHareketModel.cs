namespace QUAVINEXModels.Models.Api;

public class StokDevirliHareketModel
{
    public decimal? a_mik { get; set; }
    public DateTime? a_tarih { get; set; }
    public decimal? a_tutar { get; set; }
    public string Belge_No { get; set; }
    public decimal? Birim_Fiyat { get; set; }
    public decimal CMik { get; set; }
    public string depo_adi { get; set; }
    public string Evrak_Adi { get; set; }
    public string Evrak_No { get; set; }
    public decimal? Iskonto_Orani { get; set; }
    public string Musteri_Adi { get; set; }
    public string Musteri_Kodu { get; set; }
    public decimal? Net_Birim_Fiyat { get; set; }
}
