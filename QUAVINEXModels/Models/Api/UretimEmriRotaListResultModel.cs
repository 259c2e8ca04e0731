/*
 * Describes one step of a rota listing, with istasyon_ and operasyon_ fields, status values,
 * several sure counts and nested Makine and Operator lists. Members declared after the nested
 * classes still belong to UretimEmriRotaListResultModel. The sure fields are int? except
 * secilen_sure, which is a DateTime?.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriRotaListResultModel
{
    public int? aktif_sure { get; set; }
    public int? durum { get; set; }
    public short? islem { get; set; }
    public int? istasyon_id { get; set; }
    /// <summary>
    /// Null until assigned; it uses the nested Makine type rather than
    /// UretimEmriRotaYonetimiMakineModel, though both hold makine_id and makine_adi.
    /// </summary>
    public List<Makine> makineler { get; set; }
    public int? operasyon_sira { get; set; }
    public List<Operator> operatorler { get; set; }
    public int? pasif_sure { get; set; }
    public int rota_id { get; set; }
    public DateTime? secilen_sure { get; set; }
    public DateTime? son_detay_tarihi { get; set; }
    public int? statu { get; set; }
    public int? sure { get; set; }
    public int? sure_kasilastirma { get; set; }

    /// <summary>
    /// Has the same two members as UretimEmriRotaYonetimiMakineModel, but as a separate type, so
    /// values must be copied field by field between them.
    /// </summary>
    public class Makine
    {
        public int? makine_id { get; set; }
        public string makine_adi { get; set; }
    }

    public class Operator
    {
        public string operator_adi { get; set; }
        public int? operator_id { get; set; }
    }
    /// <summary>
    /// Declared after the nested classes, yet still a member of the outer result class, not of
    /// Operator.
    /// </summary>
    public string aciklama { get; set; }
    public string durma_adedi { get; set; }
    public string istasyon_adi { get; set; }
    public string istasyon_kod { get; set; }
    public string operasyon_adi { get; set; }
    public string operasyon_kod { get; set; }
    /// <summary>
    /// A single operator_id sits beside the operatorler list, and nothing here requires it to match
    /// any id in that list.
    /// </summary>
    public int? operator_id { get; set; }
    public string statu_aciklama { get; set; }
}
