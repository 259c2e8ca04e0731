namespace QUAVINEXModels.Models.Api;

public class RolModel
{
}
