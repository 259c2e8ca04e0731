namespace QUAVINEXModels.Models.Api;

public class CariVirmanDetayModel
{
}
