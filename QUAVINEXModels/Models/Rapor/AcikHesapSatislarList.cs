namespace QUAVINEXModels.Models.Rapor;

/// <summary>
/// A sale on open account that is not fully closed yet.
/// </summary>
public class AcikHesapSatislarList
{
    public string cari_kodu { get; set; }
    public string cari_adi { get; set; }
    public string islem_no { get; set; }
    public string belge_no { get; set; }
    public DateTime? tarih { get; set; }
    public string depo_adi { get; set; }
    public string kullanici_adi { get; set; }
    public double fis_tutari { get; set; }
    public double kapanan_tutar { get; set; }
    public double kalan_tutar { get; set; }
}
