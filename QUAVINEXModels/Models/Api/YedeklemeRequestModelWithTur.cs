namespace QUAVINEXModels.Models.Api;

public class YedeklemeRequestModelWithTur
{
    public string resource_id { get; set; }
    public string resource_tur { get; set; }
    public int target_company { get; set; }
    public int target_database { get; set; }
}
