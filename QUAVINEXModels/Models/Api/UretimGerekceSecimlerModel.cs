namespace QUAVINEXModels.Models.Api;

public class UretimGerekceSecimlerModel
{
    public string aciklama { get; set; }
    public string aktif { get; set; }
}
