namespace QUAVINEXModels.Models.Api;

public class ServisIslemModel
{
    public int? a_cid { get; set; }
    public int a_sira { get; set; }
}
