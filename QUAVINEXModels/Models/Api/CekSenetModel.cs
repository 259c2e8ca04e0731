namespace QUAVINEXModels.Models.Api;

public class CekSenetModel
{
}
