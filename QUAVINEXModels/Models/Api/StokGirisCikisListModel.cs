namespace QUAVINEXModels.Models.Api;

public class StokGirisCikisListModel
{
    public int? id { get; set; }
    public int? tur { get; set; }
}
