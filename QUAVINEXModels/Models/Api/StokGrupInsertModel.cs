/*
 * The write shape of a group, with three ust_grup levels and a non-nullable aktif_pasif. Unlike
 * StokGrupModel, it has no ust_grup3 and no alt_gruplari list.
 */
namespace QUAVINEXModels.Models.Api;

public class StokGrupInsertModel
{
    public string aciklama { get; set; }
    public string adi { get; set; }
    public int aktif_pasif { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public int sira { get; set; }
    public int ust_grup { get; set; }
    public int ust_grup1 { get; set; }
    public int ust_grup2 { get; set; }
}
