namespace QUAVINEXModels.Models.Api;

public class CariInsertModel
{
}
