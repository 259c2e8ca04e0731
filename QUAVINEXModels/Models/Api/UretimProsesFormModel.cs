namespace QUAVINEXModels.Models.Api;

public class UretimProsesFormModel
{
}
