namespace QUAVINEXModels.Models.Api;

public class FaturaIrsaliyeModel
{
    public int? evrak_id { get; set; }
    public int? evrak_tur { get; set; }
}
