namespace QUAVINEXModels.Models.Api;

public class Servisparca
{
}
