namespace QUAVINEXModels.Models.Api;

public class SatisFaturasiDetayModel
{
}
