namespace QUAVINEXModels.Models.Api;

public class CariDokumanModel
{
}
