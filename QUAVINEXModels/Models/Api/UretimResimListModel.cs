namespace QUAVINEXModels.Models.Api;

public class UretimResimListModel
{
}
