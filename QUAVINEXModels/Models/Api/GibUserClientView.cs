namespace QUAVINEXModels.Models.Api;

public class GibUserClientView
{
    public string gibUserLists { get; set; }
}
