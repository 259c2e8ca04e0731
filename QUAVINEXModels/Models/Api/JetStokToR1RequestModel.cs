namespace QUAVINEXModels.Models.Api;

public class JetStokToR1RequestModel
{
}
