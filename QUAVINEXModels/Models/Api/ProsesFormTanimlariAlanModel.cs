namespace QUAVINEXModels.Models.Api;

public class ProsesFormTanimlariAlanModel
{
}
