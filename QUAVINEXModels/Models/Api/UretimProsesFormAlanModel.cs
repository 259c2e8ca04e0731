namespace QUAVINEXModels.Models.Api;

public class UretimProsesFormAlanModel
{
}
