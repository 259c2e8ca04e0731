namespace QUAVINEXModels.Models.Api;

public class SendModel
{
}
