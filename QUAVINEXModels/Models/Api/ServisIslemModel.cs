namespace QUAVINEXModels.Models.Api;

public class ServisIslemModel
{
    public int? a_cid { get; set; }
    public string a_sira { get; set; }
}
