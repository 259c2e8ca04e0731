namespace QUAVINEXModels.Models.Api;

public class NumaratorMasterModel
{
    public string firma_peryot { get; set; }
    public int? id { get; set; }
    public int? tur { get; set; }
}
