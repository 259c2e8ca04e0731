namespace QUAVINEXModels.Models.Api;

public class ServisIslemModel
{
}
