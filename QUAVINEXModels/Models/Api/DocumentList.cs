namespace QUAVINEXModels.Models.Api;

public class DocumentList
{
}
