/*
 * A header row of TeklifRevBilgiModel.teklifList, with nullable ids for cari, sube, ambar,
 * personel, fl and did. a_tuttop, a_kdvtop, a_isktop, a_dtut and a_kdvtevtut are non-nullable
 * doubles, and a_tarih is the only date.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiMasterModel
{
    public string a_bno { get; set; }
    public double? a_dkur { get; set; }
    public double a_dtut { get; set; }
    public double? a_giskonto { get; set; }
    public double a_isktop { get; set; }
    public double a_kdvtevtut { get; set; }
    public double a_kdvtop { get; set; }
    public string a_kod { get; set; }
    public DateTime? a_tarih { get; set; }
    public double a_tuttop { get; set; }
    public string a_ack { get; set; }
    public int? a_ambar_id { get; set; }
    /// <summary>
    /// Three parallel string groups follow, prefixed a_arf, a_asf and a_f. Each has adres1, adres2,
    /// cari, vda and vno, and only a_arf and a_asf also carry telefon.
    /// </summary>
    public string a_arfadres1 { get; set; }
    public string a_arfadres2 { get; set; }
    public string a_arfcari { get; set; }
    public string a_arftelefon { get; set; }
    public string a_arfvda { get; set; }
    public string a_arfvno { get; set; }
    public string a_asfadres1 { get; set; }
    public string a_asfadres2 { get; set; }
    public string a_asfcari { get; set; }
    public string a_asftelefon { get; set; }
    public string a_asfvda { get; set; }
    public string a_asfvno { get; set; }
    public int? a_did { get; set; }
    public string a_fadres1 { get; set; }
    public string a_fadres2 { get; set; }
    public string a_fcari { get; set; }
    public int? a_fl_id { get; set; }
    public string a_fvda { get; set; }
    public string a_fvno { get; set; }
    /// <summary>
    /// The four a_is_*sek fields are strings, not bools.
    /// </summary>
    public string a_is_ambsek { get; set; }
    public string a_is_naksek { get; set; }
    public string a_is_odesek { get; set; }
    public string a_is_sevsek { get; set; }
    public int? a_personel_id { get; set; }
    public int? a_sube_id { get; set; }
    public string a_ustyazi { get; set; }
    public int? a_cari_id { get; set; }
}
