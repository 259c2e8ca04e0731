namespace QUAVINEXModels.Models.Api;

public class TalepListModel
{
    public int? id { get; set; }
}
