namespace QUAVINEXModels.Models.Api;

public class StoklotNewModel
{
}
