/*
 * Detail row in OperasyonKuralMasterModel.kural_detay_list: a string operasyon_id, its name and an
 * integer durum.
 */
namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralDetayModel
{
    public int operasyon_durum { get; set; }
    public string operasyon_id { get; set; }
    public string operasyon_adi { get; set; }
}
