namespace QUAVINEXModels.Models.Api;

public class PobolStokBagModel
{
}
