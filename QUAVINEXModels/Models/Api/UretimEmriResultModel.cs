namespace QUAVINEXModels.Models.Api;

public class UretimEmriResultModel
{
}
