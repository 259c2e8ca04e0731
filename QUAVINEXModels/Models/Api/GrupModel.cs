namespace QUAVINEXModels.Models.Api;

public class GrupModel
{
}
