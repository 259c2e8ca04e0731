namespace QUAVINEXModels.Models.Api;

public class CikisFormTanimlariModel
{
}
