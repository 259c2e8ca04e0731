namespace QUAVINEXModels.Models.Api;

public class JetStokOrderModel
{
}
