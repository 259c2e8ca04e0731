/*
 * Top of the nesting: id, kod and aciklama over kural_master_list, which starts as an empty list.
 */
namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralModel
{
    public int id { get; set; }
    public string kod { get; set; }
    public string aciklama { get; set; }
    public List<OperasyonKuralMasterModel> kural_master_list { get; set; } = new();
}
