namespace QUAVINEXModels.Models.Api;

public class CariTopluIslemFisiModel
{
}
