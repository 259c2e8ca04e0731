namespace QUAVINEXModels.Models.Api;

public class CekSenetKartDetayModel
{
}
