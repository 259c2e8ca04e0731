namespace QUAVINEXModels.Models.Api;

public class CariLinkMRequestModel
{
    public string CariId { get; set; }
    public string FatId { get; set; }
    public string TurId { get; set; }
}
