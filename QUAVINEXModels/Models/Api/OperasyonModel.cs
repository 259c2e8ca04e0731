namespace QUAVINEXModels.Models.Api;

public class OperasyonModel
{
    public string aciklama { get; set; }
}
