namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiDetayModel
{
}
