namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiDetayModel
{
    public string a_sira { get; set; }
}
