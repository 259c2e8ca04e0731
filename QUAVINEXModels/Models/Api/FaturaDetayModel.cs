namespace QUAVINEXModels.Models.Api;

public class FaturaDetayModel
{
}
