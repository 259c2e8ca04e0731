namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakToR1Model
{
    public string order_list { get; set; }
}
