namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralListModel
{
    public string id { get; set; }
}
