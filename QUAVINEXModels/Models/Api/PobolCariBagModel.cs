namespace QUAVINEXModels.Models.Api;

public class PobolCariBagModel
{
    public CariModel cari { get; set; }
}
