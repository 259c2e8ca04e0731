namespace QUAVINEXModels.Models.Api;

public class KolayGibUserClientData
{
    public string _aliasCreationTime { get; set; }
    public string _firstCreationTime { get; set; }
    public string alias { get; set; }
    public string identifier { get; set; }
    public string title { get; set; }
    public string type { get; set; }
}
