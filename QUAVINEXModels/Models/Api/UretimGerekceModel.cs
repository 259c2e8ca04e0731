namespace QUAVINEXModels.Models.Api;

public class UretimGerekceModel
{
    public bool Edited { get; set; }
    public int? kayit_kullanici { get; set; }
    public List<UretimGerekceSecimlerModel> secimler { get; set; }
}
