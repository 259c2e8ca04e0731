namespace QUAVINEXModels.Models.Api;

public class CariTopluIslemFisiModel
{
    public int? a_id { get; set; }
}
