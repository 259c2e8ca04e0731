/*
 * Gathers a whole uretim emri: header values such as belge_no, uretim_no, dates and totals, plus
 * child lists of UretimEmriDetayModel, UretimEmriMamulModel, UretimEmriRotaYonetimiModel and
 * FaturaBilgiMasterModel rows and an optional UretimEmriPlanlamaModel. The four lists start empty
 * through new(), so code can add to them or loop over them without a null check, while
 * uretimemri_planlama starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriModel
{
    public string a_gnlack { get; set; }
    public string a_muhack { get; set; }
    public string a_muhid { get; set; }
    public string a_sarfmik { get; set; }
    public string aciklama { get; set; }
    public string aciklama2 { get; set; }
    public string aciklama3 { get; set; }
    public string aciklama4 { get; set; }
    /// <summary>
    /// ambar_id and id are non-nullable ints, so an unset value reads 0 rather than null, unlike
    /// most other ids here.
    /// </summary>
    public int ambar_id { get; set; }
    public short? ambar_kontrol_akpas { get; set; }
    public string belge_no { get; set; }
    public int? cari_id { get; set; }
    public string cari_siparis_no { get; set; }
    public string dokuman_izleme_no { get; set; }
    public double? doviz_tutar { get; set; }
    public double? doviz2_tutar { get; set; }
    public string ek_aciklama { get; set; }
    public string etiket_aciklama1 { get; set; }
    public string etiket_aciklama10 { get; set; }
    public string etiket_aciklama2 { get; set; }
    public string etiket_aciklama3 { get; set; }
    public string etiket_aciklama4 { get; set; }
    public string etiket_aciklama5 { get; set; }
    public string etiket_aciklama6 { get; set; }
    public string etiket_aciklama7 { get; set; }
    public string etiket_aciklama8 { get; set; }
    public string etiket_aciklama9 { get; set; }
    public string etiket_id { get; set; }
    /// <summary>
    /// fire_ambar and uretim_ambar are int? here but string in UretimEmriPlanlamaModel, so copying
    /// values between the two needs conversion.
    /// </summary>
    public int? fire_ambar { get; set; }
    public double? genel_toplam { get; set; }
    public double? hizmet_toplam { get; set; }
    public int id { get; set; }
    public string ihracat_aciklama { get; set; }
    public short? ihracat_akpas { get; set; }
    public short? kalite_kontrol_form_akpas { get; set; }
    public string kalite_kontrol_form_id { get; set; }
    public string kontrol_birimi { get; set; }
    public double? malzeme_toplam { get; set; }
    public string mamul_sarf_hesaplama { get; set; }
    public double? masraf_toplam { get; set; }
    /// <summary>
    /// A plain bool, false unless set.
    /// </summary>
    public bool otomatik_kod { get; set; }
    public short? plan_durumu { get; set; }
    public int? recete_id { get; set; }
    public int? rota_id { get; set; }
    public string siparis_no { get; set; }
    public DateTime? son_baslangic_tarih { get; set; }
    public DateTime? son_bitis_tarih { get; set; }
    public int? sube_id { get; set; }
    /// <summary>
    /// surec is a non-nullable double, so it reads 0 when unset.
    /// </summary>
    public double surec { get; set; }
    /// <summary>
    /// tarih and termin_tarih are non-nullable DateTime, so unset values hold default(DateTime)
    /// instead of null, while son_baslangic_tarih and son_bitis_tarih stay null.
    /// </summary>
    public DateTime tarih { get; set; }
    public DateTime termin_tarih { get; set; }
    public double? toplam { get; set; }
    public int? uretim_ambar { get; set; }
    public string uretim_no { get; set; }
    public string uretim_ozellikleri { get; set; }
    public double? uretim_toplam { get; set; }
    /// <summary>
    /// Starts as an empty list, like the next three, so an instance that never assigns them still
    /// exposes a non-null list.
    /// </summary>
    public List<UretimEmriDetayModel> uretimemri_detay { get; set; } = new();
    public List<UretimEmriMamulModel> uretimemri_mamul { get; set; } = new();
    public List<UretimEmriRotaYonetimiModel> uretimemri_operasyon { get; set; } = new();
    public List<FaturaBilgiMasterModel> uretimemri_baglifis { get; set; } = new();
    /// <summary>
    /// Has no initializer, so it is null until assigned, unlike the lists above.
    /// </summary>
    public UretimEmriPlanlamaModel uretimemri_planlama { get; set; }
}
