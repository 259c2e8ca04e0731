namespace QUAVINEXModels.Models.Api;

public class MasrafModel
{
}
