namespace QUAVINEXModels.Models.Api;

public class JetStokBagModel
{
}
