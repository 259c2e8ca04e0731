namespace QUAVINEXModels.Models.Api;

public class DepoMiktarRequestModel
{
    public string depoId { get; set; }
    public string stokId { get; set; }
}
