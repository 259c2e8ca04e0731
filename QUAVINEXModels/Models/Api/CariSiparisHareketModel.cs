namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Cari order line row. Every amount (a_brmfiy, a_tutar, a_mik, a_kapamik, a_kalan, the tax and
/// discount totals) and the date is nullable, so totals built from a row must handle null. Codes,
/// names, units, groups and the phone are strings.
/// </summary>
public class CariSiparisHareketModel
{
    public DateTime? a_tarih { get; set; }
    public string a_bno { get; set; }
    public string a_kod { get; set; }
    public string a_adi { get; set; }
    public string a_depo { get; set; }
    public double? a_brmfiy { get; set; }
    public double? a_tutar { get; set; }
    public string a_ack { get; set; }
    /// <summary>
    /// a_kapamik, a_kalan and the other amounts are independent nullable values; nothing in this
    /// class computes one from another.
    /// </summary>
    public double? a_kapamik { get; set; }
    public double? a_kalan { get; set; }
    public double? a_kdvtut { get; set; }
    public double? a_kdvhkaltut { get; set; }
    public double? a_kaltut { get; set; }
    public string a_barkod { get; set; }
    public string a_belack { get; set; }
    public string a_birim { get; set; }
    public double? a_mik { get; set; }
    public string a_grup1 { get; set; }
    public string a_grup2 { get; set; }
    public string a_grup3 { get; set; }
    public string a_grup4 { get; set; }
    public double? a_isktut { get; set; }
    public double? a_kdv { get; set; }
    public double? a_kdvhtut { get; set; }
    public string pbkod { get; set; }
    public string a_tel { get; set; }
}
