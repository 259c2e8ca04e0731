namespace QUAVINEXModels.Models.Api;

public class XsltPayloadList
{
}
