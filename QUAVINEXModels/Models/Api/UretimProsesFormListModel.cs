namespace QUAVINEXModels.Models.Api;

public class UretimProsesFormListModel
{
}
