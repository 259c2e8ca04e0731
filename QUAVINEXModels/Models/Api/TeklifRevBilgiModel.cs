namespace QUAVINEXModels.Models.Api;

public class TeklifRevBilgiModel
{
    public string teklifList { get; set; }
}
