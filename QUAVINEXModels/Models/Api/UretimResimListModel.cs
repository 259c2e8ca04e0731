namespace QUAVINEXModels.Models.Api;

public class UretimResimListModel
{
    public string mamul_resim { get; set; }
    public string sarf_resim { get; set; }
    public List<UretimResimModel> uretim_resim { get; set; }
}
