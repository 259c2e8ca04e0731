namespace QUAVINEXModels.Models.Api;

public class UretimEmriListModel
{
}
