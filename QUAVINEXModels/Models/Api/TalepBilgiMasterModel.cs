/*
 * A header row used by both TalepBilgiModel.talepList and TalepModel.talepBaslik. The audit fields
 * a_cdate, a_ctime, a_mdate and a_mtime are strings, while a_tarih and a_ihtiyactarihi are
 * nullable DateTime values. The totals a_tuttop, a_kdvtop, a_isktop, a_dtut and a_kdvtevtut are
 * non-nullable doubles that default to zero.
 */
namespace QUAVINEXModels.Models.Api;

public class TalepBilgiMasterModel
{
    /// <summary>
    /// Six numbered a_aciklama strings, with a separate a_ack and a_notlar further down.
    /// </summary>
    public string a_aciklama1 { get; set; }
    public string a_aciklama2 { get; set; }
    public string a_aciklama3 { get; set; }
    public string a_aciklama4 { get; set; }
    public string a_aciklama5 { get; set; }
    public string a_aciklama6 { get; set; }
    public string a_ack { get; set; }
    public int? a_ambar_id { get; set; }
    public string a_bno { get; set; }
    public string a_cdate { get; set; }
    public string a_ctime { get; set; }
    public string a_cuser { get; set; }
    public int? a_did { get; set; }
    public double? a_dkur { get; set; }
    public double a_dtut { get; set; }
    public double? a_giskonto { get; set; }
    public int a_id { get; set; }
    public DateTime? a_ihtiyactarihi { get; set; }
    /// <summary>
    /// The six rates are separate nullable fields; the first, a_isk_oran, has no number suffix, and
    /// the rest run a_isk_oran2 to a_isk_oran6.
    /// </summary>
    public double? a_isk_oran { get; set; }
    public double? a_isk_oran2 { get; set; }
    public double? a_isk_oran3 { get; set; }
    public double? a_isk_oran4 { get; set; }
    public double? a_isk_oran5 { get; set; }
    public double? a_isk_oran6 { get; set; }
    public double a_isktop { get; set; }
    /// <summary>
    /// a_kapat, a_kesin, a_tevtur and a_tur are non-nullable ints, so an absent value reads as zero
    /// rather than null.
    /// </summary>
    public int a_kapat { get; set; }
    public string a_kdvtevora { get; set; }
    public double a_kdvtevtut { get; set; }
    public double a_kdvtop { get; set; }
    public int a_kesin { get; set; }
    public string a_kod { get; set; }
    public string a_mdate { get; set; }
    public string a_mtime { get; set; }
    public string a_muser { get; set; }
    public string a_notlar { get; set; }
    public string a_proje { get; set; }
    public int? a_sube_id { get; set; }
    public DateTime? a_tarih { get; set; }
    public int a_tevtur { get; set; }
    public int a_tur { get; set; }
    public double a_tuttop { get; set; }
    public string ozelkod1 { get; set; }
    public string ozelkod2 { get; set; }
    public string ozelkod3 { get; set; }
    public string ozelkod4 { get; set; }
}
