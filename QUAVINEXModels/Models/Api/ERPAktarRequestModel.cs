namespace QUAVINEXModels.Models.Api;

public class ERPAktarRequestModel
{
}
