namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes an order header in full: the order subtype, cari and branch ids, billing and shipping
/// details, dates, currency rate, discount, up to four special-code ids and four section strings.
/// </summary>
public class SiparisRevBilgiMasterModel
{
    /// <summary>
    /// _sipaltur is a non-nullable int, so an unset value reads as 0.
    /// </summary>
    public int _sipaltur { get; set; }
    public string a_ack { get; set; }
    public int? a_adresid { get; set; }
    public int? a_ambar_id { get; set; }
    public string a_bno { get; set; }
    public int? a_cambar_id { get; set; }
    public int? a_cari_id { get; set; }
    public string a_cyansit { get; set; }
    public int? a_did { get; set; }
    /// <summary>
    /// a_dkur and a_giskonto are nullable doubles and stay null when absent, so any calculation
    /// that uses them must supply a default.
    /// </summary>
    public double? a_dkur { get; set; }
    public string a_fadres1 { get; set; }
    public string a_fadres2 { get; set; }
    public string a_fcari { get; set; }
    public string a_femail { get; set; }
    public string a_filce { get; set; }
    public int? a_fl_id { get; set; }
    public string a_fpkod { get; set; }
    public string a_fsehir { get; set; }
    public string a_ftel { get; set; }
    public string a_fvda { get; set; }
    public string a_fvno { get; set; }
    public double? a_giskonto { get; set; }
    public string a_kod { get; set; }
    public string a_msipno { get; set; }
    public int? a_personel { get; set; }
    public int? a_proje { get; set; }
    public string a_sadres1 { get; set; }
    public string a_sadres2 { get; set; }
    public string a_scari { get; set; }
    public int? a_sube_id { get; set; }
    public string a_svda { get; set; }
    public string a_svno { get; set; }
    public string a_syansit { get; set; }
    /// <summary>
    /// a_tarih and a_teslim are non-nullable, so an omitted value becomes DateTime.MinValue, while
    /// a_vadetarihi can stay null.
    /// </summary>
    public DateTime a_tarih { get; set; }
    public DateTime a_teslim { get; set; }
    public DateTime? a_vadetarihi { get; set; }
    /// <summary>
    /// The four ozelkod values are nullable ints, and any of them can be empty.
    /// </summary>
    public int? ozelkod1 { get; set; }
    public int? ozelkod2 { get; set; }
    public int? ozelkod3 { get; set; }
    public int? ozelkod4 { get; set; }
    /// <summary>
    /// The four a_is_ fields are strings, so they carry whatever the source sends without
    /// conversion.
    /// </summary>
    public string a_is_odesek { get; set; }
    public string a_is_sevsek { get; set; }
    public string a_is_ambsek { get; set; }
    public string a_is_naksek { get; set; }
}
