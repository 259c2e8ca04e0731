namespace QUAVINEXModels.Models.Api;

public class TeklifDetayModel
{
}
