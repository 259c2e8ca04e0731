namespace QUAVINEXModels.Models.Api;

public class ApiKeyModel
{
    public string oid { get; set; }
}
