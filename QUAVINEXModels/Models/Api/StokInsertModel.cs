namespace QUAVINEXModels.Models.Api;

public class StokInsertModel
{
}
