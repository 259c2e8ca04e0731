namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralModel
{
    public int id { get; set; }
    public List<OperasyonKuralMasterModel> kural_master_list { get; set; }
}
