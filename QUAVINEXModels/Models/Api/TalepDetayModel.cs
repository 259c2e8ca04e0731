namespace QUAVINEXModels.Models.Api;

public class TalepDetayModel
{
}
