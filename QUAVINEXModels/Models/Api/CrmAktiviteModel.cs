namespace QUAVINEXModels.Models.Api;

public class CrmAktiviteModel
{
}
