namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeModel
{
}
