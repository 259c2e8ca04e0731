namespace QUAVINEXModels.Models.Api;

public class EfirmaSeriModel
{
}
