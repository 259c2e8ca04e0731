namespace QUAVINEXModels.Models.Api;

public class DepoTransferFisiDetayModel
{
}
