namespace QUAVINEXModels.Models.Api;

public class UretimEmriPlanlamaDetayModel
{
}
