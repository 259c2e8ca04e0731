namespace QUAVINEXModels.Models.Api;

public class TevkifatModel
{
    public string aid { get; set; }
    public int id { get; set; }
    public double? pay { get; set; }
    public string aciklama { get; set; }
}
