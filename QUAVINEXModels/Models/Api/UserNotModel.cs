namespace QUAVINEXModels.Models.Api;

public class UserNotModel
{
}
