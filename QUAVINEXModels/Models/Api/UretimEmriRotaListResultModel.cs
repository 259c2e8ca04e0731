namespace QUAVINEXModels.Models.Api;

public class UretimEmriRotaListResultModel
{
}
