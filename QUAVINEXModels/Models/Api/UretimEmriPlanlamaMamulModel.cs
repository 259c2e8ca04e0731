namespace QUAVINEXModels.Models.Api;

public class UretimEmriPlanlamaMamulModel
{
}
