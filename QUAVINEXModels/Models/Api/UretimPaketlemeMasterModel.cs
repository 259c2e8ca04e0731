namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeMasterModel
{
}
