namespace QUAVINEXModels.Models.Api;

public class ServisPersonel
{
}
