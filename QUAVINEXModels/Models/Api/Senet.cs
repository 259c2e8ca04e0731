namespace QUAVINEXModels.Models.Api;

public class Senet
{
}
