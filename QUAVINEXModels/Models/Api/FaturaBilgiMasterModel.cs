/*
 * A large header record that mixes nullable ids, non-nullable status ints and many text fields,
 * with faturaSatirlari lines and an IrsaliyeSevkBilgiModel attached. Both child members are
 * initialized on construction. A new instance therefore has an empty line list and its own
 * irsaliyeSevkBilgi object, and code can add lines or set sevk values without null checks.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiMasterModel
{
    public string a_ack { get; set; }
    public int? a_adresid { get; set; }
    public int? a_ambar_id { get; set; }
    public string a_bloke { get; set; }
    public string a_bno { get; set; }
    public int? a_cari_id { get; set; }
    /// <summary>
    /// a_cdate, a_ctime, a_mdate and a_mtime are strings, while a_tarih, a_saat and a_vadetarihi
    /// are DateTime?, so only the latter can be compared as dates.
    /// </summary>
    public string a_cdate { get; set; }
    public string a_ciktur { get; set; }
    public string a_ctime { get; set; }
    public string a_cuser { get; set; }
    public int? a_did { get; set; }
    public string a_dkatur { get; set; }
    public string a_dkayer { get; set; }
    public double? a_dkur { get; set; }
    public string a_dtaksay { get; set; }
    public string a_ekverora { get; set; }
    public string a_fadres1 { get; set; }
    public string a_fadres2 { get; set; }
    public int? a_fattur { get; set; }
    /// <summary>
    /// a_fatura_durum, a_kapat, a_kesin, a_onay, a_tevtur, a_tur, a_tevkifat_id1 and a_yurtdisi are
    /// non-nullable ints that read 0 when absent, so a 0 cannot be told apart from a missing value.
    /// </summary>
    public int a_fatura_durum { get; set; }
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
    public int a_id { get; set; }
    public string a_ilgili { get; set; }
    public string a_irsaliye { get; set; }
    public string a_irsaliyetar { get; set; }
    public string a_ithihr { get; set; }
    public string a_ka { get; set; }
    public int a_kapat { get; set; }
    public string a_katur { get; set; }
    public string a_kayer { get; set; }
    public string a_kdvtevora { get; set; }
    public double? a_kdvyuv { get; set; }
    public int a_kesin { get; set; }
    public string a_kod { get; set; }
    public string a_komtut { get; set; }
    /// <summary>
    /// a_tuttop is a non-nullable double that reads 0 when unset, and nothing here sums it from
    /// faturaSatirlari.
    /// </summary>
    public double a_tuttop { get; set; }
    public string a_mdate { get; set; }
    public string a_mkodu { get; set; }
    public string a_mtime { get; set; }
    public string a_muser { get; set; }
    public int a_onay { get; set; }
    public string a_oplan_id { get; set; }
    public int? a_personel { get; set; }
    /// <summary>
    /// a_plasiyer_id, a_oplan_id, a_var_id and a_yerid are strings, unlike a_cari_id, a_sube_id and
    /// a_did, which are int?, so joining them to numeric keys needs parsing.
    /// </summary>
    public string a_plasiyer_id { get; set; }
    public int? a_proje { get; set; }
    public DateTime? a_saat { get; set; }
    public string a_seri { get; set; }
    public string a_sevkbilgi { get; set; }
    public string a_sipno { get; set; }
    public int? a_sube_id { get; set; }
    public string a_taksay { get; set; }
    public DateTime? a_tarih { get; set; }
    public int a_tevkifat_id1 { get; set; }
    public int a_tevtur { get; set; }
    public int a_tur { get; set; }
    public DateTime? a_vadetarihi { get; set; }
    public string a_var_id { get; set; }
    public string a_yer { get; set; }
    public string a_yerid { get; set; }
    public string a_yertur { get; set; }
    public int a_yurtdisi { get; set; }
    public List<FaturaBilgiDetayModel> faturaSatirlari { get; set; } = new();
    public IrsaliyeSevkBilgiModel irsaliyeSevkBilgi { get; set; } = new();
    public int? ozelkod1 { get; set; }
    public int? ozelkod2 { get; set; }
    public int? ozelkod3 { get; set; }
    public int? ozelkod4 { get; set; }

    /// <summary>
    /// fatura_no is stored apart from a_bno and a_fvno, and this class copies no value between
    /// them.
    /// </summary>
    public string fatura_no { get; set; }
}
