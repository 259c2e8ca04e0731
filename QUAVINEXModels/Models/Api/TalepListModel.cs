namespace QUAVINEXModels.Models.Api;

public class TalepListModel
{
    public int id { get; set; }
    public string islem_no { get; set; }
    public bool onay { get; set; }
    public int tur { get; set; }
}
