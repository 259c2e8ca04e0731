/*
 * Describes one operation step in the rota listed by UretimEmriModel.uretimemri_operasyon. It
 * holds start and end dates, istasyon_ fields, operasyon_ fields and lists of machines and
 * operators. Only rota_id is a non-nullable number, so it reads 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriRotaYonetimiModel
{
    public string aciklama { get; set; }
    public DateTime? baslangic_tarih { get; set; }
    public DateTime? bitis_tarih { get; set; }
    public string istasyon_adi { get; set; }
    public int? istasyon_id { get; set; }
    public string istasyon_kod { get; set; }
    public List<UretimEmriRotaYonetimiMakineModel> makineler { get; set; }
    public string operasyon_adi { get; set; }
    /// <summary>
    /// operasyon_id is a string here, while operasyon_list in the other models holds ints, so
    /// matching them needs conversion.
    /// </summary>
    public string operasyon_id { get; set; }
    public int? operasyon_sira { get; set; }
    public List<UretimEmriRotaYonetimiOperatorModel> operatorler { get; set; }
    public int rota_id { get; set; }
    /// <summary>
    /// sure is a long? here but an int? in UretimEmriRotaListResultModel, so copying it there
    /// overflows for values beyond the int range.
    /// </summary>
    public long? sure { get; set; }
}
