/*
 * Middle level of a three-level nesting: it sits in OperasyonKuralModel.kural_master_list and owns
 * kural_detay_list, which starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralMasterModel
{
    public int id { get; set; }
    public List<OperasyonKuralDetayModel> kural_detay_list { get; set; }
    public string operasyon_id { get; set; }
    public string operasyon_adi { get; set; }
    public int operasyon_durum { get; set; }
    public string operasyon_kod { get; set; }
}
