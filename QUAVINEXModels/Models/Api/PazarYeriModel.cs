/*
 * Record with a_url, a_kadi, a_sifre, a_token and a_refreshtoken strings, nullable a_ambar,
 * a_banka, a_cari and a_sube ids, integer a_onay and a_sipaktar, two turpak bool switches, and a
 * nested emir entry.
 */
namespace QUAVINEXModels.Models.Api;

public class PazarYeriModel
{
    public string a_adi { get; set; }
    public string a_akpas { get; set; }
    public int? a_ambar { get; set; }
    public int? a_banka { get; set; }
    public int? a_btur { get; set; }
    public int? a_cari { get; set; }
    public int a_id { get; set; }
    public string a_kadi { get; set; }
    public string a_kod { get; set; }
    public int a_onay { get; set; }
    public string a_refreshtoken { get; set; }
    public string a_sifre { get; set; }
    public int a_sipaktar { get; set; }
    public int? a_sube { get; set; }
    public string a_token { get; set; }
    public string a_url { get; set; }
    public bool turpak_otomatik_aktarim { get; set; }
    public bool turpak_otomatik_belge { get; set; }

    public class Emir
    {
        public DateTime? a_pdate { get; set; }
        public string a_ack { get; set; }
    }
    /// <summary>
    /// emir starts null; its Emir type holds a nullable a_pdate and an a_ack string.
    /// </summary>
    public Emir emir { get; set; }
}
