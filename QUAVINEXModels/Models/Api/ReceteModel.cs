/*
 * A recipe as a plain data carrier: its header settings, ten free description lines, cost totals
 * in local and foreign currency, who saved and changed it, and its line, product and operation
 * lists.
 */
namespace QUAVINEXModels.Models.Api;

public class ReceteModel
{
    /// <summary>
    /// A non-nullable int, so a recipe not yet given an id carries 0.
    /// </summary>
    public int id { get; set; }
    public string kod { get; set; }
    public short? akpas { get; set; }
    public int? sube_id { get; set; }
    public int? cari_id { get; set; }
    public int? rota_id { get; set; }
    public int? fire_ambar { get; set; }
    public int? uretimden_giris_ambar { get; set; }
    public int? mamul_miktar_hesaplama_birimi { get; set; }
    public int? mamul_sarf_hesaplama { get; set; }
    public int? etiket_id { get; set; }
    public int? kalite_frm { get; set; }
    public string muhasebe_mahsup_fisi_karsi_hesap_plani_kodu { get; set; }
    public string aciklama1 { get; set; }
    public string aciklama2 { get; set; }
    public string aciklama3 { get; set; }
    public string aciklama4 { get; set; }
    public string aciklama5 { get; set; }
    public string aciklama6 { get; set; }
    public string aciklama7 { get; set; }
    public string aciklama8 { get; set; }
    public string aciklama9 { get; set; }
    public string aciklama10 { get; set; }
    public double? malzeme_toplam { get; set; }
    public double? masraf_toplam { get; set; }
    public double? genel_toplam { get; set; }
    public double? usd_toplam { get; set; }
    public double? euro_toplam { get; set; }
    public int? kayit_kullanici { get; set; }
    public DateTime? kayit_tarihi { get; set; }
    /// <summary>
    /// The saved and changed times are text kept apart from their dates.
    /// </summary>
    public string kayit_saati { get; set; }
    public int? degistiren_kullanici { get; set; }
    public DateTime? degistirilme_tarihi { get; set; }
    public string degistirilme_saati { get; set; }
    /// <summary>
    /// The three lists have no initializer, so each is null until set; check before iterating.
    /// </summary>
    public List<ReceteDetModel> recete_detay { get; set; }
    public List<ReceteMamulModel> recete_mamul { get; set; }
    public List<ReceteRotaYonetimiModel> recete_operasyon { get; set; }
}
