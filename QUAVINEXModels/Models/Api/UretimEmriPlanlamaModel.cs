/*
 * Holds a whole plan with its detay and mamul lists and is carried by
 * UretimEmriModel.uretimemri_planlama. Several members share names with UretimEmriModel but differ
 * in type: hizmet_toplam, malzeme_toplam, masraf_toplam and uretim_toplam are int? here, and
 * recete_id, sube_id, fire_ambar and uretim_ambar are strings, so copying between the two needs
 * conversion. Both lists lack initializers and stay null until assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriPlanlamaModel
{
    public double? doviz_tutar { get; set; }
    /// <summary>
    /// An int?, so unlike doviz_tutar above it cannot hold a fractional part.
    /// </summary>
    public int? doviz2_tutar { get; set; }
    public double? genel_toplam { get; set; }
    public int? hizmet_toplam { get; set; }
    public int? malzeme_toplam { get; set; }
    public int? masraf_toplam { get; set; }
    public int? uretim_toplam { get; set; }
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public int? cari_id { get; set; }
    public string fire_ambar { get; set; }
    public string recete_id { get; set; }
    public DateTime son_baslangic_tarih { get; set; }
    public DateTime son_bitis_tarih { get; set; }
    public string sube_id { get; set; }
    public DateTime tarih { get; set; }
    public string teklif_kod { get; set; }
    public DateTime termin_tarih { get; set; }
    public string uretim_ambar { get; set; }
    public string uretim_no { get; set; }
    public List<UretimEmriPlanlamaDetayModel> uretimemri_detay { get; set; }
    public List<UretimEmriPlanlamaMamulModel> uretimemri_mamul { get; set; }
}
