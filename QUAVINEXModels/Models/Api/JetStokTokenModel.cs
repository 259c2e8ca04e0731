namespace QUAVINEXModels.Models.Api;

public class JetStokTokenModel
{
}
