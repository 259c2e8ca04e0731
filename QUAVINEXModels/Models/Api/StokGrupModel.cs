namespace QUAVINEXModels.Models.Api;

public class StokGrupModel
{
}
