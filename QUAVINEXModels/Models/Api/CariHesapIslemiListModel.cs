namespace QUAVINEXModels.Models.Api;

public class CariHesapIslemiListModel
{
    public string aciklama { get; set; }
    public string adi { get; set; }
    public double? mebla { get; set; }
    public DateTime? tarih { get; set; }
    public string tip { get; set; }
}
