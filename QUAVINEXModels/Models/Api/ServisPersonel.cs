namespace QUAVINEXModels.Models.Api;

public class ServisPersonel
{
    public int a_aid { get; set; }
    public int? a_id { get; set; }
    public int a_sira { get; set; }
}
