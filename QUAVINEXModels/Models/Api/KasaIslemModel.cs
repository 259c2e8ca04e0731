/*
 * Save shape for one entry: mebla with an optional doviz triple, nullable kasa_id, sube_id, proje
 * and hplan_id, long masraf ids, a required integer tur, and two bool flags.
 */
namespace QUAVINEXModels.Models.Api;

public class KasaIslemModel
{
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public int? doviz_id { get; set; }
    public double? doviz_kuru { get; set; }
    public double? doviz_tutari { get; set; }
    public bool faturaya_bagli { get; set; }
    public int? hplan_id { get; set; }
    public int? id { get; set; }
    public string islem_no { get; set; }
    public int? kasa_id { get; set; }
    /// <summary>
    /// masraf_merkez_id and masraf_yer_id are long?, matching the types of MasrafModel.id and
    /// MasrafYerModel.id.
    /// </summary>
    public long? masraf_merkez_id { get; set; }
    public long? masraf_yer_id { get; set; }
    public double? mebla { get; set; }
    public int? proje { get; set; }
    public int? ref_id { get; set; }
    public int? sube_id { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public bool yansitma { get; set; }
}
