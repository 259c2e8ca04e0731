/*
 * A flat list row that holds its own fields next to the ids, codes and names of related banka,
 * cari and sube records. Dates other than tarih are strings.
 */
namespace QUAVINEXModels.Models.Api;

public class CekSenetBordroListModel
{
    public int? id { get; set; }
    public int? kesin { get; set; }
    public string kod { get; set; }
    public DateTime? tarih { get; set; }
    public string tur_adi { get; set; }
    public string tur_id { get; set; }
    public double? tutar { get; set; }
    public string adi { get; set; }
    public string banka_adi { get; set; }
    public int? banka_id { get; set; }
    public string banka_kod { get; set; }
    public string bloke { get; set; }
    public string cari_adi { get; set; }
    public int? cari_id { get; set; }
    public string cari_kod { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_tarihi { get; set; }
    public string devir { get; set; }
    public string islem_tarihi { get; set; }
    public int? kayit_kullanici { get; set; }
    public string kayit_tarihi { get; set; }
    /// <summary>
    /// key is a separate string, and this class never derives it from id or kod.
    /// </summary>
    public string key { get; set; }
    public string muhasebe_entegrasyonu { get; set; }
    public string sube_adi { get; set; }
    /// <summary>
    /// sube_id is a string here, unlike the nullable int banka_id and cari_id, so comparing it with
    /// those numeric keys needs a conversion.
    /// </summary>
    public string sube_id { get; set; }
    public string sube_kod { get; set; }
}
