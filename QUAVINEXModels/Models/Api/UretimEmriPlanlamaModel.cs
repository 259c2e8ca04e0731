namespace QUAVINEXModels.Models.Api;

public class UretimEmriPlanlamaModel
{
}
