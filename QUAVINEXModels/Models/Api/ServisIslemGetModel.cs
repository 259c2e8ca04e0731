namespace QUAVINEXModels.Models.Api;

public class ServisIslemGetModel
{
}
