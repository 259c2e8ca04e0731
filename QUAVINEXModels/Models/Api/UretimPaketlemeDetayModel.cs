namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeDetayModel
{
}
