namespace QUAVINEXModels.Models.Api;

public class CariVirmanModel
{
}
