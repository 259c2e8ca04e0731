namespace QUAVINEXModels.Models.Api;

public class GibUserClientView
{
}
