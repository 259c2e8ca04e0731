namespace QUAVINEXModels.Models.Api;

public class AlisFaturasiDetayModel
{
}
