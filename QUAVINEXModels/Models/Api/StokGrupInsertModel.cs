namespace QUAVINEXModels.Models.Api;

public class StokGrupInsertModel
{
}
