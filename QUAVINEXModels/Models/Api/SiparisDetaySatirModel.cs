namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one order line in raw form: ids, stock and price fields, discount slots, currency and
/// totals, mostly stored as strings.
/// </summary>
public class SiparisDetaySatirModel
{
    public string a_edepke { get; set; }
    public string a_esat { get; set; }
    /// <summary>
    /// a_fiyat and a_miktar are non-nullable doubles, while the discount, VAT and total fields are
    /// strings. Any total built from these must parse the string fields first; nothing here keeps
    /// them consistent.
    /// </summary>
    public double a_fiyat { get; set; }
    public string a_fk_yekod { get; set; }
    public string a_ftur { get; set; }
    /// <summary>
    /// a_id, a_sira and a_tur are non-nullable ints, and a_stok_id is the only nullable one.
    /// </summary>
    public int a_id { get; set; }
    public double a_miktar { get; set; }
    public string a_iskpp { get; set; }
    /// <summary>
    /// The five a_iskv slots are separate strings, and nothing here says how they combine.
    /// </summary>
    public string a_iskv1 { get; set; }
    public string a_iskv2 { get; set; }
    public string a_iskv3 { get; set; }
    public string a_iskv4 { get; set; }
    public string a_iskv5 { get; set; }
    public string a_kok { get; set; }
    public string a_kur { get; set; }
    public string a_marka { get; set; }
    public string a_msatir { get; set; }
    public string a_msgkod { get; set; }
    public string a_pb_id { get; set; }
    public string a_promosyon { get; set; }
    public string a_sip_id { get; set; }
    public string a_sipkno { get; set; }
    public string a_sipsat { get; set; }
    public string a_sipsno { get; set; }
    public int a_sira { get; set; }
    public string a_skod { get; set; }
    public string a_sonkdv { get; set; }
    public string a_sonmas { get; set; }
    public string a_sonras { get; set; }
    public string a_sontutar { get; set; }
    public string a_stgc { get; set; }
    public int? a_stok_id { get; set; }
    public int a_tur { get; set; }
    public string a_web { get; set; }
    public string k12704 { get; set; }
}
