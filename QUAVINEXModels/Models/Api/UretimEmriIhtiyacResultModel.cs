namespace QUAVINEXModels.Models.Api;

public class UretimEmriIhtiyacResultModel
{
}
