namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeDetayIcerikModel
{
}
