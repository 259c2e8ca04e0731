namespace QUAVINEXModels.Models.Api;

/// <summary>
/// A flat row that mixes nullable numbers, a nullable date and strings. CMik is a non-nullable
/// double.
/// </summary>
public class StokDevirliHareketModel
{
    public double? a_mik { get; set; }
    public DateTime? a_tarih { get; set; }
    public double? a_tutar { get; set; }
    public string Belge_No { get; set; }
    public double? Birim_Fiyat { get; set; }
    public double CMik { get; set; }
    public string depo_adi { get; set; }
    public string Evrak_Adi { get; set; }
    public string Evrak_No { get; set; }
    public double? Iskonto_Orani { get; set; }
    public string Musteri_Adi { get; set; }
    public string Musteri_Kodu { get; set; }
    public double? Net_Birim_Fiyat { get; set; }
    /// <summary>
    /// CTutar, GMik, GTutar and KMik are strings rather than numbers, so any arithmetic on them
    /// needs parsing first.
    /// </summary>
    public string CTutar { get; set; }
    public string GMik { get; set; }
    public string GTutar { get; set; }
    public string KMik { get; set; }
}
