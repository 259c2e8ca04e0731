namespace QUAVINEXModels.Models.Api;

public class PersonelIzinModel
{
}
