namespace QUAVINEXModels.Models.Api;

public class StokDevirliHareketModel
{
}
