namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Cari movement row that mixes PascalCase fields and a_* fields. Alacak, Borc, Bakiye and Tutar
/// are non-nullable doubles, so an absent value reads as 0. Only the two dates are nullable.
/// </summary>
public class CariHareketResultModels
{
    public double Alacak { get; set; }
    public double Borc { get; set; }
    public int a_id { get; set; }
    public int a_tur { get; set; }
    public string Islem_Yeri { get; set; }
    public int a_yerid { get; set; }
    public int a_yertur { get; set; }
    public DateTime? Tarih { get; set; }
    public string Belge_No { get; set; }
    public string Islem_Adi { get; set; }
    public string Aciklama { get; set; }
    public double Bakiye { get; set; }
    public string Islem_Turu { get; set; }
    public double Tutar { get; set; }
    public string Tur { get; set; }
    public string Sube_Adi { get; set; }
    public DateTime? VTarih { get; set; }
}
