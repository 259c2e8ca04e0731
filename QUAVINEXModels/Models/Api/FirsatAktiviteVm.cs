namespace QUAVINEXModels.Models.Api;

public class FirsatAktiviteVm
{
}
