namespace QUAVINEXModels.Models.Api;

public class ERPAktarModel
{
}
