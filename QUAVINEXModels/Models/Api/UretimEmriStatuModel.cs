namespace QUAVINEXModels.Models.Api;

public class UretimEmriStatuModel
{
    public string aciklama { get; set; }
    public bool? aktif { get; set; }
    public int id { get; set; }
    public int tur { get; set; }
}
