namespace QUAVINEXModels.Models.Api;

public class FormTanimlariModel
{
}
