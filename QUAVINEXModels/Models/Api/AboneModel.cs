namespace QUAVINEXModels.Models.Api;

public class AboneModel
{
    public int? belge_id { get; set; }
    public int? belge_tur { get; set; }
}
