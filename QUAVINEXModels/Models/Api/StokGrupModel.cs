/*
 * The read shape of a group, with four ust_grup int levels that default to zero when absent.
 */
namespace QUAVINEXModels.Models.Api;

public class StokGrupModel
{
    public string aciklama { get; set; }
    public string adi { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public int sira { get; set; }
    public int ust_grup { get; set; }
    public int ust_grup1 { get; set; }
    public int ust_grup2 { get; set; }
    public int ust_grup3 { get; set; }
    /// <summary>
    /// alt_gruplari is a list of GruplarModel that starts null.
    /// </summary>
    public List<GruplarModel> alt_gruplari { get; set; }
}
